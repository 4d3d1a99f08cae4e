/*
 * Screen-fit modes, implicitly numbered from None 0 to FitHeightAndSetCenter 3.
 */
namespace FairyGUI
{
	public enum FitScreen
	{
		None,
		FitSize,
		FitWidthAndSetMiddle,
		FitHeightAndSetCenter
	}
}
