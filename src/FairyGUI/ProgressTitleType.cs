/*
 * Progress label formats: percent, value with max, value only, or max only.
 */
namespace FairyGUI
{
	public enum ProgressTitleType
	{
		Percent,
		ValueAndMax,
		Value,
		Max
	}
}
