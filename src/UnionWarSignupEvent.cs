/// <summary>
/// An event type that holds the "unionwar.signUp" API name as a constant and adds no request data.
/// </summary>
public class UnionWarSignupEvent : NSSnsEvent
{
    private const string api_name = "unionwar.signUp";

    public UnionWarSignupEvent()
	{
	}
}
