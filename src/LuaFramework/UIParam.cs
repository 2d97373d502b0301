using UnityEngine;

namespace LuaFramework
{
    /// <summary>
    /// Marks a button that LuaBehaviour.AddClick has bound to Lua.
    /// </summary>
    public class UIParam : MonoBehaviour
    {
    }
}
