/*
 * Adds nothing to PlayerBase except an empty OnEnable callback.
 */
using Framework;
using LuaFramework;
using LuaInterface;
using UnityEngine;

public class Player : PlayerBase
{

    public void OnEnable()
    {
    }

}
