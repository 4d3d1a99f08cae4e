// Stand-in for FairyGUI's runtime: EventContext, what an event callback is handed, and UpdateContext, what a render target is handed each frame.
namespace FairyGUI
{
    public class EventContext
    {
    }

    public class UpdateContext
    {
    }
}
