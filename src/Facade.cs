// Stand-in for LuaFramework's Facade, beside the game's AppFacade, Controller and Message that it joins (so not in stubs/Plugins, which can't see them).
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sends messages through the Controller, and keeps the framework's managers by name as
/// components of the persistent object GameManager.
/// </summary>
public class Facade {
    protected IController m_controller;
    private static GameObject m_gameManager;
    private static readonly Dictionary<string, object> m_managers = new Dictionary<string, object>();

    protected Facade() {
        InitFramework();
    }

    protected virtual void InitFramework() {
        if (m_controller != null) return;
        m_controller = Controller.Instance;
    }

    public void RegisterCommand(string commandName, Type commandType) {
        m_controller.RegisterCommand(commandName, commandType);
    }

    public void RemoveMultiCommand(params string[] commandNames) {
        foreach (string commandName in commandNames) {
            m_controller.RemoveCommand(commandName);
        }
    }

    public void SendMessageCommand(string message, object body = null) {
        m_controller.ExecuteCommand(new Message(message, body));
    }

    /// <summary>
    /// Adds the manager T under typeName, or gives the one already there.
    /// </summary>
    public T AddManager<T>(string typeName) where T : Component {
        T manager = GetManager<T>(typeName);
        if (manager != null) {
            return manager;
        }
        if (m_gameManager == null) {
            m_gameManager = new GameObject("GameManager");
            UnityEngine.Object.DontDestroyOnLoad(m_gameManager);
        }
        manager = m_gameManager.AddComponent<T>();
        m_managers[typeName] = manager;
        return manager;
    }

    public T GetManager<T>(string typeName) where T : class {
        object manager;
        if (!m_managers.TryGetValue(typeName, out manager) || (manager is UnityEngine.Object && (UnityEngine.Object)manager == null)) {
            return null;
        }
        return manager as T;
    }
}
