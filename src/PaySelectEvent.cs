/// <summary>
/// Event that PaySelect dispatches on click, keyed by the CLICK string.
/// </summary>
public class PaySelectEvent : NewBaseEvent
{
    public PaySelectEvent( string type )
        : base( type )
    { }

    static public string CLICK = "CLICK";
}
