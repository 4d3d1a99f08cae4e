/// <summary>
/// A world event, known by the name its subclass gives it (Event_GamePlayer, Event_GameObjectLink).
/// </summary>
public class Event_World
{
    public string type;

    public Event_World(string type)
    {
        this.type = type;
    }
}
