/*
 * Event handler shapes: one takes no arguments, the other receives the EventContext.
 */
namespace FairyGUI
{
	public delegate void EventCallback0();

	public delegate void EventCallback1(EventContext context);
}
