/*
 * Drives a hinge tower. Initialize marks it as a hinge, flags which skill kinds it carries, starts
 * non-halo buffs, registers the HingeSkill state and starts in state 1. Each Update switches it to
 * state 0 while targets exist. GetSkillTargetCount moves it into skill state 7 when a skill finds
 * targets. It also listens for building costs, which it takes from the battle-wide sp, and for
 * game failure.
 */
using DG.Tweening;
using Framework;
using System.Collections;
using UnityEngine;

/// <summary>
/// 铰链
/// </summary>
public class Hinge : PlayerBase
{
    public Transform FaileImage;
    private float time;
    /// <summary>
    /// Reads and writes the BattleControl singleton's sp, so every change here is shared with all
    /// other users of that value.
    /// </summary>
    private int sp
    {
        set
        {
            Singleton<BattleControl>.Instance.sp = value;
        }
        get
        {
            return Singleton<BattleControl>.Instance.sp;
        }
    }

    private void Awake()
    {
    }

    IEnumerator test()
    {
        yield return new WaitForSeconds(3f);
        Camera.main.transform.DOShakePosition(1, new Vector3(0, .5f), 10);
        yield return new WaitForSeconds(3f);
        Camera.main.transform.DOShakePosition(1, new Vector3(.5f, 0), 10);
    }

    public void Start()
    {   
        // Pairs with RemoveListener in OnDestroy, so keep the two lists of message types in step.
        AddListener();
    }

    public override void Initialize(TowerInfo info)
    {
        this.towerInfo = info;
        IsHinge = true;
        Init();
        // Only the first hinge whose prefab ID is 0 becomes the energy hub; later hinges leave the
        // hub unchanged.
        if (BattleControl.EnergyHub == null && towerInfo.prefabID == 0)
        {
            BattleControl.EnergyHub = towerInfo.player;
        }

        //技能初始化
        foreach (var item in towerInfo.skillInfo)
        {
            if (item.skillEffectType == SkillEffectType.Damage)
                towerInfo.damageskill = true;
            if (item.skillEffectType == SkillEffectType.Treatment)
                towerInfo.treatmentskill = true;
            item.player = this;
            item.InitEffect();
            // Halo skills are not started here, while every other skill begins its buff at once.
            if (!item.Halo)
                item.BuffStart();
        }
        mstateControl.RegisterState(new HingeSkill(this));

        // State 1 is the Idle state in the MainState numbering.
        mstateControl.SwitchState(1);
        birth = true;
    }

    public override void Update()
    {
        ChangeColor();
        if (towerInfo == null)
            return;

        CommonUpdate();

        if (targets.Count > 0)
            mstateControl.SwitchState(0);
    }

    /// <summary>
    /// 判断目标的数量
    /// </summary>
    /// <returns></returns>
    public bool GetSkillTargetCount(int i)
    {
        // Collects the skill's targets around the tower into currentObj; when none are found the
        // state is left unchanged.
        towerInfo.skillInfo[i].GetObjs(transform.position, 1);
        if (towerInfo.skillInfo[i].currentObj.Count == 0)
            return false;
        else
        {
            ChangeStateToSkill(i);
            return true;
        }
            
    }

    /// <summary>
    /// 切换到技能状态
    /// </summary>
    public void ChangeStateToSkill(int i)
    {
        foreach (var item in towerInfo.skillInfo)
        {
            print(item.Name);
        }
        // The SkillInfo is passed on as the state parameter, which HingeSkill.OnEnter casts back
        // to a SkillInfo.
        mstateControl.SwitchState(7, towerInfo.skillInfo[i]);
    }


    #region 添加监听和删除监听

    public void AddListener()
    {
        Messenger.AddListener<int>(MessageEventType.BuildingCostSp, BuildingCostSp);
        Messenger.AddListener(MessageEventType.GameFailed, GameOver);
    }

    public void RemoveListener()
    {
        Messenger.RemoveListener<int>(MessageEventType.BuildingCostSp, BuildingCostSp);
        Messenger.RemoveListener(MessageEventType.GameFailed, GameOver);
    }

    void GameOver()
    {
        Singleton<BattleControl>.Instance.gameOver = true;
    }


    void BuildingCostSp(int value)
    {
        // For example, sp 10 and a cost of 3 leave 7 in BattleControl; nothing here keeps sp from
        // going below zero.
        sp -= value;
    }

    void OnDestroy()
    {
        RemoveListener();
    }


    #endregion

    public override void OnGUI()
    {
        
    }
}
