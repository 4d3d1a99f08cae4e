namespace NSChat
{
  /// <summary>
  /// Settings of the library; NSChatProxy reads and writes these static fields by name.
  /// </summary>
  public class NSChatDefs
  {
    /// <summary>
    /// The server that names the game server.
    /// </summary>
    public static string REQUEST_SERVER = string.Empty;

    public static int REQUEST_PORT = 0;

    /// <summary>
    /// The game server the sockets connect to.
    /// </summary>
    public static string GAME_SERVER = string.Empty;

    public static int GAME_PORT = 0;

    /// <summary>
    /// Frames start with a 4-byte size when true, a 2-byte size when false.
    /// </summary>
    public static bool usedPackSize = false;
  }
}
