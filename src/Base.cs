using LuaFramework;
using UnityEngine;

/// <summary>
/// Base of every Manager and View: the manager getters the subclasses use.
/// </summary>
public class Base : MonoBehaviour
{
    private ResourceManager m_ResMgr;

    protected ResourceManager ResManager
    {
        get
        {
            if (m_ResMgr == null)
            {
                m_ResMgr = AppFacade.resourceManager;
            }
            return m_ResMgr;
        }
    }
}
