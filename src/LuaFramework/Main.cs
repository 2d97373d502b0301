using UnityEngine;

namespace LuaFramework
{
    /// <summary>
    /// On the boot scene's object "GameManager": starts the framework. DoGuide and showHp are read by BattleControl.
    /// </summary>
    public class Main : MonoBehaviour
    {
        public bool DoGuide;
        public bool showHp;

        void Start()
        {
            AppFacade.Instance.StartUp();
        }
    }
}
