using System.Collections;
using SgJson;

/// <summary>
/// Reports a chat message of another player as abuse.
/// </summary>
public class SendReportAbuseEvent : NSSnsEvent
{
    private const string api_name = "report.reportAbuse";

    public class ReportData
    {
        public string uid = string.Empty;
        public string target_uid = string.Empty;
        public string target_message_id = string.Empty;
        public string target_message = string.Empty;
    }

    public SendReportAbuseEvent()
        : base()
    {
    }

    public override void encode()
    {
        base.encode();
    }

    public override void decode()
    {
        base.decode();
    }

    public void SetRequestData(ReportData data)
    {
        addJsonData("api_name", api_name);
        addJsonData("uid", data.uid);
        addJsonData("target_uid", data.target_uid);
        addJsonData("target_message_id", data.target_message_id);
        addJsonData("target_message", data.target_message);
    }
}
