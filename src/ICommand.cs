/// <summary>
/// 命令的接口
/// </summary>
public interface ICommand
{
    /// <summary>
    /// 执行函数
    /// </summary>
    /// <param name="message">传递进来的对象</param>
    void Execute(IMessage message);
}
