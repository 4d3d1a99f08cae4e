/*
 * Event type carrying the CLICK name raised by chat action buttons.
 */
using UnityEngine;

public class NewChatSelectEvent : NewBaseEvent
{
    public static string CLICK = "CLICK";

    public NewChatSelectEvent(string type ) : base(type) { }
}
