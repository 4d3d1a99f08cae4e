// Stand-in for LuaFramework's Base, beside the game's IView and Controller that it joins (so not in stubs/Plugins, which can't see them).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the framework's views and managers: a view registers here for the messages it takes.
/// </summary>
public class Base : MonoBehaviour {
    protected void RegisterMessage(IView view, List<string> messages) {
        Controller.Instance.RegisterViewCommand(view, messages.ToArray());
    }

    protected void RemoveMessage(IView view, List<string> messages) {
        Controller.Instance.RemoveViewCommand(view, messages.ToArray());
    }
}
