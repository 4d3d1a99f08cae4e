/*
 * Button behaviours: common press, check toggle or radio, numbered 0 to 2.
 */
namespace FairyGUI
{
	public enum ButtonMode
	{
		Common,
		Check,
		Radio
	}
}
