using System;

/// <summary>
/// 消息传递的接口包含的信息具体布局
/// </summary>
public interface IMessage
{
    /// <summary>
    /// 消息的名称
    /// </summary>
    string Name
    {
        get;
    }

    /// <summary>
    /// 消息的主体
    /// </summary>
    object Body
    {
        get;
        set;
    }

    /// <summary>
    /// 消息的类型
    /// </summary>
    string Type
    {
        get;
        set;
    }

    /// <summary>
    /// 信息的打印
    /// </summary>
    /// <returns>信息的名称</returns>
    string ToString();
}
