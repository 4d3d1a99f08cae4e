/*
 * Timer callback taking one untyped object parameter.
 */
namespace FairyGUI
{
	public delegate void TimerCallback(object param);
}
