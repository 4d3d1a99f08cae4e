

/// <summary>
/// Request for api.clientLog; setData combines the player's DT_ID, the log text and the stack trace
/// into one labelled message separated by '|'.
/// </summary>
public class ClientLogEvent : NSSnsEvent
{
    private string api_name = "api.clientLog";



	public override void encode()
	{
		base.encode();
	}

	public override void decode()
	{
		base.decode();
	}

    public void setData(string logString, string stackTrace)
	{
        string message = "DT_ID: " + PlayerManager.instance.Player.DT_ID + "|log: " + logString + "|stack: " + stackTrace;

        addJsonData("api_name", api_name);
        addJsonData("log", message);
	}
}
