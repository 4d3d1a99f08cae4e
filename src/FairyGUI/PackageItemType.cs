/*
 * Kinds of package resource, implicitly numbered from Image 0 to Misc 6.
 */
namespace FairyGUI
{
	public enum PackageItemType
	{
		Image,

		MovieClip,

		Sound,

		Component,

		Atlas,

		Font,

		Misc
	}

}
