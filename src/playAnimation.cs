/*
 * Stores the animation name from param1 on the owner, then switches the owner's state machine to
 * the Skill state. Update and Destory do nothing.
 */
using UnityEngine;

public class playAnimation : EffectInterface
{

    private PlayerBase playerBase;
    private string param1;
    public playAnimation(PlayerBase playerBase, string param1)
    {
        this.playerBase = playerBase;
        this.param1 = param1;
    }

    public void Start()
    {
        Debug.Log("SkillAnimationName:" + param1);
        playerBase.SkillAnimationName = param1;
        playerBase.mstateControl.SwitchState((int)Player_AI_State.Skill);
    }
    public void Update()
    {
    }
    public void Destory()
    {
    }
}
