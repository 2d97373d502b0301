using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Commands by message name, and the managers: components on the GameObject "GameManager" kept by name.
/// </summary>
public class Facade
{
    private Dictionary<string, Type> m_Commands = new Dictionary<string, Type>();
    private Dictionary<string, object> m_Managers = new Dictionary<string, object>();
    private GameObject m_GameManager;

    protected Facade()
    {
        InitFramework();
    }

    protected virtual void InitFramework()
    {
    }

    GameObject AppGameManager
    {
        get
        {
            if (m_GameManager == null)
            {
                m_GameManager = GameObject.Find("GameManager");
                if (m_GameManager == null)
                {
                    m_GameManager = new GameObject("GameManager");
                }
            }
            return m_GameManager;
        }
    }

    public void RegisterCommand(string commandName, Type commandType)
    {
        m_Commands[commandName] = commandType;
    }

    public void RemoveCommand(string commandName)
    {
        m_Commands.Remove(commandName);
    }

    public void RemoveMultiCommand(params string[] commandList)
    {
        foreach (string commandName in commandList)
        {
            RemoveCommand(commandName);
        }
    }

    /// <summary>
    /// Runs a new instance of the command registered under message; an unregistered name does nothing.
    /// </summary>
    public void SendMessageCommand(string message, object body = null)
    {
        Type commandType;
        if (m_Commands.TryGetValue(message, out commandType))
        {
            ICommand command = (ICommand)Activator.CreateInstance(commandType);
            command.Execute(new Message(message, body));
        }
    }

    /// <summary>
    /// Adds T to the GameObject "GameManager" under typeName; a live manager already there is returned.
    /// </summary>
    public T AddManager<T>(string typeName) where T : Component
    {
        object result;
        if (m_Managers.TryGetValue(typeName, out result) && (result as Component) != null)
        {
            return (T)result;
        }
        T c = AppGameManager.AddComponent<T>();
        m_Managers[typeName] = c;
        return c;
    }

    public T GetManager<T>(string typeName) where T : class
    {
        object result;
        m_Managers.TryGetValue(typeName, out result);
        return result as T;
    }
}
