/// <summary>
/// Declares ServerClient as an SSSingleton; ExitGame checks for its instance before it sends the
/// exit message.
/// </summary>
public class ServerClient : SSSingleton<ServerClient>
{
    public void Start()
    {
    }
}
