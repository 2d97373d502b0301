/*
 * Tells Lua's MainView to show scene content when a collider enters this trigger and to hide it on
 * exit.
 */
using UnityEngine;

public class PersonCollision : MonoBehaviour {

    void OnTriggerEnter(Collider other) {

        LuaFramework.Util.CallFunction("MainView.ShowScenesContent", other.gameObject);
        
    }

    void OnTriggerExit(Collider other) {

        LuaFramework.Util.CallFunction("MainView.HideScenesContent", other.gameObject);
    }
}
