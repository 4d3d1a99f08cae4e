// Stand-in for LuaFramework's Controller, beside the game's IController, ICommand, IView and IMessage that it joins (so not in stubs/Plugins, which can't see them).
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Runs each message: a new instance of the command registered under its name, and OnMessage of
/// every view registered for it.
/// </summary>
public class Controller : IController {
    private static Controller m_instance;
    private readonly Dictionary<string, Type> m_commandMap = new Dictionary<string, Type>();
    private readonly Dictionary<IView, List<string>> m_viewCmdMap = new Dictionary<IView, List<string>>();

    public static Controller Instance {
        get {
            if (m_instance == null) {
                m_instance = new Controller();
            }
            return m_instance;
        }
    }

    public void RegisterCommand(string commandName, Type commandType) {
        m_commandMap[commandName] = commandType;
    }

    public void RegisterViewCommand(IView view, string[] commandNames) {
        List<string> names;
        if (!m_viewCmdMap.TryGetValue(view, out names)) {
            names = new List<string>();
            m_viewCmdMap.Add(view, names);
        }
        foreach (string name in commandNames) {
            if (!names.Contains(name)) {
                names.Add(name);
            }
        }
    }

    public void ExecuteCommand(IMessage message) {
        Type commandType;
        if (m_commandMap.TryGetValue(message.Name, out commandType)) {
            ((ICommand)Activator.CreateInstance(commandType)).Execute(message);
        }
        // A view may unregister itself while it handles the message.
        foreach (IView view in m_viewCmdMap.Where(kv => kv.Value.Contains(message.Name)).Select(kv => kv.Key).ToArray()) {
            view.OnMessage(message);
        }
    }

    public void RemoveCommand(string commandName) {
        m_commandMap.Remove(commandName);
    }

    public void RemoveViewCommand(IView view, string[] commandNames) {
        List<string> names;
        if (!m_viewCmdMap.TryGetValue(view, out names)) {
            return;
        }
        names.RemoveAll(name => Array.IndexOf(commandNames, name) >= 0);
        if (names.Count == 0) {
            m_viewCmdMap.Remove(view);
        }
    }

    public bool HasCommand(string commandName) {
        return m_commandMap.ContainsKey(commandName);
    }
}
