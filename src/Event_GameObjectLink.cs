/// <summary>
/// Declares a world event registered under the name Event_GameObjectLink; the private constructor
/// blocks outside construction.
/// </summary>
public class Event_GameObjectLink : Event_World
{
    private Event_GameObjectLink() : base("Event_GameObjectLink")
    {
    }
}
