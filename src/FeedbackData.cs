/*
 * Holds one feedback report and whether it was handled and read.
 */
using System;

public class FeedbackData
{
    public string id;
    public int type;
    public string reason;
    public string dealResult;
    public int TimeStamp;
    public bool isDealed;
    public bool isRead;

    public string ShowReason
    {
        get
        {
            // Shows the text after the first @, so "abc@text" shows "text"; reason must not be
            // null.
            int index = reason.IndexOf("@");
            if (index != -1)
            {
                return reason.Substring(index + 1);
            }
            return reason;
        }
    }
}
