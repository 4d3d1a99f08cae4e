/// <summary>
/// Declares a world event registered under the name Event_GamePlayer; the private constructor
/// blocks outside construction.
/// </summary>
public class Event_GamePlayer : Event_World
{
    private Event_GamePlayer() : base("Event_GamePlayer")
    {
    }
}
