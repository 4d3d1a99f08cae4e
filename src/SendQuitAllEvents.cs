// 退出所有未发送的Events

using UnityEngine;
using Conf;

/// <summary>
/// 合并的数据包发送格式
/// </summary>
public class SendQuitAllEvents : NSSnsEvent
{
    private const string api_name = "batch.sendAllMessages";

    /// <summary>
    /// Adds nothing to NSSnsEvent; NSSnsProxy passes it along with the merged send.
    /// </summary>
    public SendQuitAllEvents()
	{
		
	}
}
