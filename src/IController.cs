using System;

/// <summary>
/// 给控件使用该命令控制的接口
/// </summary>
public interface IController
{
    /// <summary>
    /// 命令注册
    /// </summary>
    /// <param name="messageName">用于发送命令的Key</param>
    /// <param name="commandType">I命令的类型</param>
    void RegisterCommand(string messageName, Type commandType);

    /// <summary>
    /// 视图注册
    /// </summary>
    /// <param name="view">视图的类型</param>
    /// <param name="commandNames">命令名称</param>
    void RegisterViewCommand(IView view, String[] commandNames);

    /// <summary>
    /// 执行注册的指定命令
    /// </summary>
    /// <param name="message">传递的参数列表</param>
    void ExecuteCommand(IMessage message);

    /// <summary>
    /// 命令注册删除
    /// </summary>
    /// <param name="messageName">消息的的类型</param>
    void RemoveCommand(string messageName);

    /// <summary>
    /// 视图命令删除
    /// </summary>
    /// <param name="view">视图类型</param>
    /// <param name="commandNames">命令名称</param>
    void RemoveViewCommand(IView view, string[] commandNames);

    /// <summary>
    /// 消息的存在与否
    /// </summary>
    /// <param name="messageName">消息的利兴</param>
    /// <returns>是否包含指定的命令</returns>
    bool HasCommand(string messageName);
}
