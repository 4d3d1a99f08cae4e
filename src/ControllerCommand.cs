/*
 * Base command whose Execute does nothing; subclasses override it to handle their messages.
 */
using UnityEngine;

/// <summary>
/// 使用了MVC
/// </summary>
public class ControllerCommand : ICommand {
    public ControllerCommand() {

    }

    public virtual void Execute(IMessage message) {

    }
}
