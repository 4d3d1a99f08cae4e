/// <summary>
/// NSMessage.
/// </summary>
public class NSMessage
{
  /// <summary>
  /// These constants spell the names of the two fields below and must change together with them.
  /// </summary>
  public const string PROTOCOL = "protocol";
  public const string BUFFER = "buffer";

  /// <summary>
  /// The protocol.
  /// </summary>
	public short protocol = -1;

  /// <summary>
  /// The buffer.
  /// </summary>
	public byte[] buffer = null;
}
