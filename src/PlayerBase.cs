/*
 * Drives one battle unit: it holds the unit's TowerInfo, health, buffs and target tables, and runs
 * a StateControl whose states are registered in Init. Initialize assigns the info and layers and
 * then calls Init, which empties every per-use collection so an object returned to the factory
 * pool can be reused; InitSkill then enables the collider and starts the non-halo skill buffs.
 * Each frame, Update calls CommonUpdate, which replays a deferred event, ticks the current state,
 * fires PreTime buffers, refreshes targets and halos and checks whether allies need healing.
 * Events such as BeAttack, BulletCollision and Kill flow through activeEvent into DoActiveEvent,
 * which runs the SkillBuffer lists stored in buffers under each event type. When health reaches
 * zero, the Hp setter switches the unit to state 2.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Spine;
using DG.Tweening;
using BluePrint;
using Framework;
using LuaInterface;
using Spine.Unity;
using LuaFramework;

public class PlayerBase : MonoBehaviour {

    public PathControl pathControl;
    /// <summary>
    /// Set by playerPauseAction; while it is true, CommonUpdate returns at once, so state updates,
    /// buffers, targeting and halos all stop.
    /// </summary>
    protected bool pause = false;
    /// <summary>
    /// 能否释放技能
    /// </summary>
    public bool doSkill = false;
    /// <summary>
    /// 能否移动
    /// </summary>
    public bool doMove = false;
    /// <summary>
    /// 普通攻击能否释放
    /// </summary>
    public bool doNormalAttack = false;
    /// <summary>
    /// 状态改变控制器
    /// </summary>
    public StateControl mstateControl = new StateControl();
    /// <summary>
    /// 动画控制
    /// </summary>
    public SkeletonAnimation skeletonAnimation;
    /// <summary>
    /// 通图控制
    /// </summary>
    public MeshRenderer mrenderer;

    protected MaterialPropertyBlock mpb;

    public Collider2D _collider;

    //上一次造成伤害的角色
    public PlayerBase lastCauseHarm;
    //上一次在我身上造成伤害的陈阵营
    public int lastCauseHarmCamp;

    public Sprite sprite;

    public int type;

    private int hp = 100;

    /// <summary>
    /// Stored in towerInfo rather than on this component, so towerInfo must be assigned before it
    /// is read; the Hp setter clamps against it.
    /// </summary>
    public int maxHp
    {
        get
        {
            return towerInfo.MaxHp;
        }
        set
        {
            towerInfo.MaxHp = value;
        }
    }

    public int Hp
    {
        get
        {
            return towerInfo.Hp;
        }
        set
        {
            Debug.Log(towerInfo.Hp + "___" + value + "__" + maxHp);
            // Clamps to the range 0 to maxHp: with maxHp 100, a value of 130 stores 100 and -20
            // stores 0, so damage larger than the remaining health never drives it negative.
            if (value > maxHp)
            {
                value = maxHp;
            }
            if (value <= 0)
            {
                value = 0;
            }
            // Reads the health before the new value is stored, so bHp is the previous ratio: 80 of
            // 100 set to 50 gives 0.8. A maxHp of 0 makes this float division yield infinity or
            // NaN instead of throwing.
            bHp = towerInfo.Hp / (float)maxHp;
            towerInfo.Hp = value;
            // Only layer 13 pushes its health to BattleView.ShowHp through the Lua bridge.
            if (gameObject.layer == 13)
            {
                    Util.CallFunction("BattleView.ShowHp", value);
            }
            // inited is false while Init runs, so Init's own assignment neither updates the npc
            // bar nor starts the hide timer.
            if (inited)
            {
                Util.CallFunction("BattleView.ShowNpcHp", transform, value, maxHp);
            }

            // HpPre buffers run after the new value is stored, so they see the updated health.
            DoActiveEvent(ActiveEventType.HpPre);
            if (towerInfo.prefabID != 0 && gameObject.activeSelf && BattleControl.HP_SHOW && inited)
            {
                // Restarting the coroutine by name makes the bar hide one second after the latest
                // change rather than the first.
                StopCoroutine("NotShowHp");
                StartCoroutine("NotShowHp");
            }
            
            // lastCauseHarmCamp is set before Kill fires and the state switches, and is reset to 0
            // right after, so only code run inside those two calls can read it.
            if (towerInfo.Hp <= 0)
            {
                if(lastCauseHarm != null)
                {
                    lastCauseHarmCamp = lastCauseHarm.towerInfo.Camp;
                    lastCauseHarm.activeEvent(ActiveEventType.Kill);
                }
                // StateControl refuses every switch away from id 2, so after this the unit stays
                // in that state until Init clears the controller.
                mstateControl.SwitchState(2, null, null);
                lastCauseHarm = null;
                lastCauseHarmCamp = 0;
            }
        }
    }

    /// <summary>
    /// Waits one second, then asks BattleView.NotShowHp to hide this object's health display.
    /// </summary>
    private IEnumerator NotShowHp()
    {
        yield return new WaitForSeconds(1f);
        Util.CallFunction("BattleView.NotShowHp", gameObject);

    }

    /// <summary>
    /// Emptied at the start of every ChooseTarget; Update switches to state 0 whenever it is
    /// non-empty afterwards.
    /// </summary>
    public Dictionary<int, PlayerBase> targets = new Dictionary<int, PlayerBase>();

    public Dictionary<int, PlayerBase> t = new Dictionary<int, PlayerBase>();

    /// <summary>
    /// Healing candidates checked each frame in CommonUpdate; entries whose target is gone or
    /// inactive are removed there.
    /// </summary>
    public Dictionary<int, TriggerCount> treatment = new Dictionary<int, TriggerCount>();

    public List<PlayerBase> mAttacker = new List<PlayerBase>();

    /// <summary>
    /// addAttack writes only key 0, so this table holds at most one entry.
    /// </summary>
    public Dictionary<int, PlayerBase> attacker = new Dictionary<int, PlayerBase>();

    public Transform ShootPoint;//射击点

    private bool death = false;

    /// <summary>
    /// 攻击区域
    /// </summary>
    private Transform AttackAreaObj;

    private List<Vector2> mattackArea;

    private List<Vector2> posArea;

    public bool showAttackArea;

    public TowerInfo towerInfo;

    //修改此防御塔建造
    private SpriteRenderer BuildBg;

    //技能开启事件

    public Action<ActiveEventType> activeEvent;


    /// <summary>
    /// Animation that TriggerSkill plays once when it is entered.
    /// </summary>
    public string SkillAnimationName = string.Empty;

    /// <summary>
    /// 生出特效
    /// </summary>
    public bool birth = false;

    /// <summary>
    /// The last buffer run by DoActiveEvent whose effectIds contain 6; CutDownBuffTime(-1) acts on
    /// it.
    /// </summary>
    private SkillBuffer skillBuffer;

    /// <summary>
    /// Maps each ActiveEventType to the buffers DoActiveEvent runs when that event fires.
    /// </summary>
    public Dictionary<ActiveEventType, List<SkillBuffer>> buffers = 
        new Dictionary<ActiveEventType, List<SkillBuffer>>();

    //子弹
    protected GameObject bullet;

    public bool IsHinge;

    public int shootDamage = 0;

    public List<int> damages = new List<int>();

    protected float timer = 2.0f;
    /// <summary>
    /// Countdown for the hit tint, in seconds; ChangeColor resets it to 0.1 each time it expires.
    /// </summary>
    protected float changeColorTime = 0.1f;

    public int level;

    public bool AutoCreate = false;
    public bool needTreatment = false;
    private List<GameObject> AttackAreaObjs = new List<GameObject>();
    private List<BoxCollider2D> boxCollider2Ds = new List<BoxCollider2D>();

    public bool Rebullet = false;
    /// <summary>
    /// The Shooting of the bullet whose collision last triggered a buffer; it is set just before
    /// ActiveEffect so the effect can read it, and is cleared in Init.
    /// </summary>
    public Shooting RebulletInfo = null;

    public float PreAttactTime;

    private GameObject[] PosAreas;

    public Vector2 colliderPos;

    /// <summary>
    /// 1 while unrotated and -1 after ChangeDirection flips the unit; ShowAttackArea multiplies
    /// attack-area x offsets by it.
    /// </summary>
    public int Direction = 1;

    protected bool changeColor = false;//受击变色

    public float bHp;
	
    //技能id
    public int skillId = 0;
    //技能作用次数
    public int skillTargetCount = 0;
    //技能伤害变化
    public int skillDamageChange = 0;
    //主动事件类型
    private int _eventType = 0;

    /// <summary>
    /// False during Init and true once it finishes; the Hp setter uses it to skip the npc bar and
    /// the hide timer during setup.
    /// </summary>
    private bool inited = false;

    public LuaFunction LuaFunction;

    void Awake () 
    {

    }
	
    private void Start()
    {

    }

    public void InitAttackArea()
    {
    }

    //摆放区域
    public void InitPosArea()
    {
        // Rebuilt on each call; one marker is created under the UI child for every entry in
        // towerInfo.PosAreas.
        posArea = new List<Vector2>();
        var parent = transform.Find("UI");
        float x = MapManager.Instance.TileW;
        float y = MapManager.Instance.TileH;
        PosAreas = new GameObject[towerInfo.PosAreas.Count];
        for (int i = 0; i < towerInfo.PosAreas.Count; i++)
        {
            // The factory hands index i back as j, so each marker fills its own slot. Positions
            // are in tile units: entry (1,-2) with TileW 0.5 and TileH 0.4 gives local (0.5, -0.8,
            // 3).
            Singleton<BattleControl>.Instance.objFactory.CreatePosAreaFactory((obj, j) =>
            {
                obj.transform.parent = parent;
                obj.transform.localPosition = new Vector3(towerInfo.PosAreas[j].x * x, towerInfo.PosAreas[j].y * y, 3);
                PosAreas[j] = obj;
            }, i);
        }
 
    }

    /// <summary>
    /// Goes through the Hp setter, so clamping, HUD updates, HpPre buffers and the death switch all
    /// apply.
    /// </summary>
    public void TakeDamePhysic(int damage)
    {
        Hp -= damage;
    }

    /// <summary>
    /// i indexes the markers from InitPosArea, and a null slot is ignored. Green shows the "green"
    /// child and hides "red"; any other colour does the reverse. Children are toggled only when
    /// their state differs.
    /// </summary>
    public void SetBuildColor(Color color, int i)
    {
        if (PosAreas[i] == null)
        {
            return;
        }
        GameObject green = PosAreas[i].transform.Find("green").gameObject;
        GameObject red = PosAreas[i].transform.Find("red").gameObject;
        if (color == Color.green)
        {
            if (!green.activeSelf)
            {
                PosAreas[i].transform.Find("green").gameObject.SetActive(true);
            }

            if (red.activeSelf)
            {
                PosAreas[i].transform.Find("red").gameObject.SetActive(false);
            }
        }
        else
        {
            if (!red.activeSelf)
            {
                PosAreas[i].transform.Find("red").gameObject.SetActive(true);
            }

            if (green.activeSelf)
            {
                PosAreas[i].transform.Find("green").gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Resets the tint to green before releasing, so a pooled marker comes back green; inactive
    /// markers are not released.
    /// </summary>
    public void HideBiuldBg()
    {
        for (int i = 0; i < PosAreas.Length; i++)
        {
            if (PosAreas[i] == null)
            {
                continue;

            }
            PosAreas[i].GetComponent<SpriteRenderer>().color = Color.green;
            
            if (PosAreas[i].activeSelf)
            {
                Singleton<BattleControl>.Instance.objFactory.Release("PosArea", PosAreas[i]);
            }
        }
    }

    /// <summary>
    /// 改变角色阵营后相关属性的改变
    /// </summary>
    public void ChangeCamp()
    {
        // Targets and attackers from the old side no longer apply, and the unit turns to face the
        // other way.
        targets.Clear();
        attacker.Clear();
        mAttacker.Clear();
        ChangeDirection();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // inited stays false until the end, so the Hp assignment below does not touch the npc bar.
        inited = false;
        // Defaults to DoActiveEvent only when nothing is assigned, so a handler set earlier
        // survives re-initialisation.
        if(this.activeEvent == null)
            this.activeEvent = DoActiveEvent;

        if (towerInfo.prefabID != 0 && BattleControl.HP_SHOW)
        {
            StopCoroutine("NotShowHp");
        }

        if (transform.Find("UI/Hp(Clone)") != null)
        {
            transform.Find("UI/Hp(Clone)").gameObject.SetActive(false);
        }
        // Init can run on an object reused from the pool, so every per-use table is emptied here.
        targets.Clear();
        t.Clear();
        treatment.Clear();
        attacker.Clear();
        mAttacker.Clear();
        boxCollider2Ds.Clear();
        buffers.Clear();
        birth = false;
        AutoCreate = false;
        // Cleared first because RegisterState rejects an id already present, which would otherwise
        // keep the state instances from the previous use.
        mstateControl.Clear();
        //注册状态
        mstateControl.RegisterState(new Attack(this));
        mstateControl.RegisterState(new Idle(this));
        mstateControl.RegisterState(new Death(this));
        mstateControl.RegisterState(new Appear(this));
        //初始化攻击区域(null)
        InitAttackArea();

        // Layer 13 keeps its stored health, while other layers take attribute 7 as both current
        // and maximum. maxHp is assigned before Hp because the setter clamps against it.
        if (gameObject.layer == 13)
        {
            maxHp = towerInfo.MaxHp;
            Hp = towerInfo.Hp;
        }
        else
        {
            towerInfo.Hp = (int)towerInfo.DicAttribute[7];
            maxHp = towerInfo.Hp;
            Hp = towerInfo.Hp;
        }
        Debug.Log("Init hp" + Hp);
        towerInfo.player = this;
        //备份Attribute属性
        towerInfo.CopyDicAttribute = new Dictionary<int, float>(towerInfo.DicAttribute);
        
        doSkill = true;
        doMove = true;
        doNormalAttack = true;
        //获取spine动画
        skeletonAnimation = GetComponentInChildren<SkeletonAnimation>();
        // mrenderer is set only when a SkeletonAnimation child exists.
        if (skeletonAnimation != null)
        {
            mrenderer = skeletonAnimation.transform.GetComponent<MeshRenderer>();
        }

        ShootPoint = transform.Find("ShootPoint");
        transform.localEulerAngles = new Vector3(0, 0, 0);

        // Registered under the transform's instance id; ForceDeath(false) removes it by the same
        // id.
        Singleton<BattleControl>.Instance.AddAllData(transform.GetInstanceID(), this);
        RebulletInfo = null;
        Rebullet = false;

        // Attribute key 1 must be present, or the dictionary indexer throws.
        PreAttactTime = towerInfo.DicAttribute[1];
        inited = true;
    }

    /// <summary>
    /// Run after Initialize: the collider it disabled is enabled here so triggers start firing.
    /// Halo skills skip BuffStart, because CommonUpdate applies them each frame through AddHalo.
    /// </summary>
    public void InitSkill()
    {
        if (!_collider.enabled) _collider.enabled = true;
        Util.CallFunction("LevelControl.CreateHp", gameObject);
        foreach (SkillInfo skillInfo in towerInfo.skillInfo)
        {
            if (skillInfo.skillEffectType == SkillEffectType.Damage)
            {
                this.towerInfo.damageskill = true;
            }
            if (skillInfo.skillEffectType == SkillEffectType.Treatment)
            {
                this.towerInfo.treatmentskill = true;
            }
            skillInfo.player = this;
            skillInfo.InitEffect();
            if (skillInfo.Halo)
            {
                continue;
            }
            skillInfo.BuffStart();
        }
    }

    /// <summary>
    /// 创建实例后调用
    /// </summary>
    public virtual void Initialize(TowerInfo info)
    {
        // A null info leaves the unit untouched. The object needs an AttackArea child and a
        // SkeletonAnimation child, since both are dereferenced here without checks.
        if (info == null) return;
        this.towerInfo = info;
        this._collider = transform.GetComponent<Collider2D>();
        this._collider.enabled = false;
        gameObject.layer = 8;
        transform.Find("AttackArea").gameObject.layer = 12;
        Init();
        skeletonAnimation.transform.GetComponent<MeshRenderer>().sortingOrder = 0;
        transform.localEulerAngles = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// 绑定事件
    /// </summary>
    public void AddListener()
    {
       
    }
    /// <summary>
    /// 解绑事件
    /// </summary>
    public void RemoveListener()
    {
       
    }

    /// <summary>
    /// 更新可攻击的角色目标
    /// </summary>
    public void UpdateTargetData(int id)
    {
    }

    /// <summary>
    /// 获取、更新攻击的元素目标
    /// </summary>
    public void GetAttackTarget()
    {
        
    }

    /// <summary>
    /// Counts frame time down from 0.1 seconds after a BeAttack tint, then restores white; at 60
    /// frames per second that takes about six frames.
    /// </summary>
    protected void ChangeColor()
    {
        if(changeColor)
        {
            changeColorTime -= Time.deltaTime;
            if (changeColorTime <= 0)
            {
                changeColorTime = 0.1f;
                skeletonAnimation.skeleton.SetColor(Color.white);
                changeColor = false;
            }
        }
    }

    /// <summary>
    /// 角色为玩家或NPC更新的行为
    /// </summary>
    public virtual void Update ()
    {
        // The switch to state 0 runs even when CommonUpdate returned false, for example while
        // paused.
        CommonUpdate();

        if (targets.Count > 0)
        {
            mstateControl.SwitchState(0, null, null);
        }
    }

    /// <summary>
    /// Returns false when paused, when towerInfo is missing, before birth, when no factory exists,
    /// or when movement is disabled; otherwise it returns true after the healing check.
    /// </summary>
    public bool CommonUpdate()
    {
        if (pause)
        {
            return false;
        }
        if (towerInfo == null)
            return false;
        if (!birth)
            return false;
        if (Singleton<BattleControl>.Instance.objFactory == null)
            return false;
        // Replays a Build event that DoActiveEvent deferred because it arrived before birth.
        if (_eventType != 0)
        {
            DoActiveEvent((ActiveEventType)_eventType);
            _eventType = 0;
        }
        //状态更新
        mstateControl.OnUpdate();

        DoActiveEvent(ActiveEventType.PreTime);

        ChooseTarget();
        ChangeColor();
        // Halos are re-applied every frame, but only while health is above zero.
        if (towerInfo.skillInfo != null && towerInfo.Hp != 0)
        {
            foreach (SkillInfo skillInfo in towerInfo.skillInfo)
            {
                if (skillInfo.Halo)
                {
                    skillInfo.AddHalo();
                } 
            }
        }

        if (!doMove)
        {
            return false;
        }
        needTreatment = false;
        if (treatment.Count > 0 && towerInfo.treatmentskill)
        {
            // Keys are copied so that entries can be removed during the loop without breaking
            // enumeration.
            List<int> keys = new List<int>(treatment.Keys);
            for (int i = 0; i < keys.Count; i++)
            {
                if (treatment[keys[i]].target == null || !treatment[keys[i]].target.gameObject.activeSelf)
                {
                    treatment.Remove(keys[i]);
                    continue;
                }
                PlayerBase pb = treatment[keys[i]].target.GetComponent<PlayerBase>();
                // One wounded target is enough to set needTreatment; repeated switches to 0 are
                // refused once the controller is already in state 0.
                if (pb.Hp < pb.maxHp)
                {
                    needTreatment = true;
                    mstateControl.SwitchState(0, null, null);
                }
            }
        }
        return true;
    }

    /// <summary>
    /// 游戏元素碰撞后的行为
    /// </summary>
    public virtual void OnTriggerEnter2D(Collider2D collision)
    {
        // Units in camp_Serious use the player handlers, and every other camp uses the monster
        // handlers.
        if (towerInfo.Camp == (int)CampType.camp_Serious)
        {
            PlayerOnTriggerEnter2D(collision);
        }
        else
        {
            MonsterOnTriggerEnter2D(collision);
        }

    }

    /// <summary>
    /// 游戏元素碰撞后的行为
    /// </summary>
    public virtual void OnTriggerExit2D(Collider2D collision)
    {
        if (towerInfo.Camp == (int)CampType.camp_Serious)
        {
            PlayerOnTriggerExit2D(collision);
        }
        else
        {
            MonsterOnTriggerExit2D(collision);
        }
    }

    protected void PlayerOnTriggerExit2D(Collider2D collision)
    {
        int layer = collision.gameObject.layer;
        if (layer == 10 || layer == 8 || layer == 13)
        {
            int id = collision.transform.GetInstanceID();
        }
    }

    protected void MonsterOnTriggerExit2D(Collider2D collision)
    {
        int layer = collision.gameObject.layer;
        // When nothing is left to attack or heal, the unit switches to state 3, the id that Walk
        // reports.
        if (layer != 10 && layer != 13 && layer != 8)
        {
            return;
        }
        int id = collision.transform.GetInstanceID();

        if (targets.Count == 0 && treatment.Count == 0)
        {
            mstateControl.SwitchState(3, null, null);
        }
    }

    protected void PlayerOnTriggerEnter2D(Collider2D collision)
    {
        int layer = collision.gameObject.layer;
        if (layer == 9)
        {
            // bullet is stored before the event fires, because DoActiveEvent reads it for
            // BulletCollision buffers.
            bullet = collision.gameObject;
            activeEvent(ActiveEventType.BulletCollision);
        }
        if(layer == 12)
        {
            // The player path adds its own world position to the collider offset, whereas the
            // monster path stores the raw offset.
            colliderPos = collision.offset + new Vector2(transform.position.x, transform.position.y);
        }
        if (layer == 10 || layer == 8 || layer == 13)
        {
            int id = collision.transform.GetInstanceID();

        }

    }

    //选择目标
    protected void ChooseTarget()
    {
        // Targets are rebuilt from scratch each frame by every non-halo NormalSkill.
        targets.Clear();
        foreach(SkillInfo info in towerInfo.skillInfo)
        {
            if(!info.Halo && info.skillType == SkillType.NormalSkill)
            {
                info.AddTarget();
            }
        }
    }

    protected void MonsterOnTriggerEnter2D(Collider2D collision)
    {
        int layer = collision.gameObject.layer;
        if (layer == 9)
        {
            bullet = collision.gameObject;
            activeEvent(ActiveEventType.BulletCollision);
        }
        if(layer == 12)
        {
            colliderPos = collision.offset;
        }
        if (layer != 10 && layer != 13 && layer != 8)
        {
            return;
        }
        int id = collision.transform.GetInstanceID();

    }

    /// <summary>
    /// Restarts the buffs of every halo skill; the argument is not read.
    /// </summary>
    protected void AddHaloEffect(PlayerBase playerBase)
    {
        foreach (SkillInfo skillInfo in towerInfo.skillInfo)
        {
            if (skillInfo.Halo)
            {
                skillInfo.BuffStart();
            }
        }
    }

    /// <summary>
    /// 销毁物体
    /// </summary>
    void OnDestroy()
    {
        // Stops the DOTween tweens running on this transform before the object is destroyed.
        transform.DOKill();
        RemoveListener();
    }

    /// <summary>
    /// 角色状态ui显示
    /// </summary>
    public virtual void OnGUI()
    {
        if (!birth)
            return;

    }

    public void ShowAttackArea()
    {
        // The flag prevents a second call from creating duplicate markers until HideAttackArea
        // clears it.
        if (showAttackArea)
            return;
        showAttackArea = true;
        Vector2 p = transform.position;
        for (int i = 0; i < towerInfo.AttackAreas.Count; i++)
        {
            // The offset is mirrored by Direction: cell (2,1) with TileW 1 and Direction -1 gives
            // x -2.
            Vector2 offset = new Vector2( MapManager.Instance.TileW * towerInfo.AttackAreas[i].x* Direction, MapManager.Instance.TileH * towerInfo.AttackAreas[i].y);
            Singleton<BattleControl>.Instance.objFactory.CreateAttackAreaFactory(
                (obj) =>
                {
                    // p is captured before the loop, so each marker is placed relative to the
                    // position at the time of the call and then parented so it follows the unit.
                    obj.transform.position = p + offset;
                    obj.transform.parent = transform;
                    AttackAreaObjs.Add(obj);
                });
        }
    }

    public void HideAttackArea()
    {
        // Returns every marker to the "AttackArea" pool and forgets it.
        showAttackArea = false;
        for (int i = 0; i < AttackAreaObjs.Count; i++)
        {
            Singleton<BattleControl>.Instance.objFactory.Release("AttackArea", AttackAreaObjs[i]);
        }
        AttackAreaObjs.Clear();
    }

    public void ClearSpineAnimationCah()
    {
        // Resets the skeleton to its setup pose and drops all queued animations.
        skeletonAnimation.skeleton.SetToSetupPose();
        skeletonAnimation.AnimationState.ClearTracks();
    }

    public void ForceDeath(bool death = true, bool self = false)
    {
        if (!self)
        {
            // Unless self is true, controlswitch values 1 and 4 make the unit ignore this call.
            if (towerInfo.controlswitch == 1 || towerInfo.controlswitch == 4)
            {
                Debug.Log("免疫强制死亡");
                return;
            }
        }
        if (death)
        {
           
            // Takes the normal death path through the Hp setter, including the Kill event and
            // state 2.
            Hp = 0;

        }
        else
        {
            // Removes the unit without entering a death state: it unregisters it, lowers
            // MonsterCount for units that started as monsters, credits the kill and returns the
            // object to the pool under towerNmae.
            Singleton<BattleControl>.Instance.RemoveData(transform.GetInstanceID());
            if (towerInfo.originCamp == (int)CampType.camp_Monster)
            {
                Singleton<BattleControl>.Instance.MonsterCount--;
            }
            if (lastCauseHarm != null)
            {
                Debug.Log("__________________________________" + lastCauseHarm.name);
                lastCauseHarm.activeEvent(ActiveEventType.Kill);
                lastCauseHarm = null;
            }

            Singleton<BattleControl>.Instance.objFactory.Release(towerInfo.towerNmae, gameObject);


        }
    }

    public void DoActiveEvent(ActiveEventType eventType)
    {


        // Build arriving before birth is stored in _eventType and replayed by CommonUpdate on the
        // first frame after birth.
        if(eventType == ActiveEventType.Build && !birth)
        {
            _eventType = (int)ActiveEventType.Build;
            return;
        }

        if (eventType == ActiveEventType.BeAttack)
        {
            // Greys the skeleton; ChangeColor turns it white again after 0.1 seconds.
            skeletonAnimation.skeleton.SetColor(new Color(196f / 255f, 196f / 255f, 196f / 255f));
            changeColor = true;
        }
        if (buffers.ContainsKey(eventType))
        {
            // For bullet hits, effectActiveTime chooses the filter: -2 fires only for a bullet
            // from another camp, -1 only for the same camp, and 0 or a value equal to the bullet's
            // Binfo.ID fires for any camp.
            if (eventType == ActiveEventType.BulletCollision && bullet != null)
            {
                Debug.Log("BulletCollisionBulletCollisionBulletCollision");
                Shooting shooting = bullet.GetComponent<Shooting>();
                foreach (SkillBuffer skillBuffer in buffers[eventType])
                {
                    Debug.Log(skillBuffer.effectActiveTime + "___" + towerInfo.Camp + "___" + shooting.Tinfo.Camp+"___"+shooting.Binfo.ID);
                    if (skillBuffer.effectActiveTime == -2 && towerInfo.Camp != shooting.Tinfo.Camp)
                    {
                        RebulletInfo = shooting;
                        skillBuffer.ActiveEffect();
                    }
                    else if (skillBuffer.effectActiveTime == -1 && towerInfo.Camp == shooting.Tinfo.Camp)
                    {
                        RebulletInfo = shooting;
                        skillBuffer.ActiveEffect();
                    }
                    else if (skillBuffer.effectActiveTime == 0 || skillBuffer.effectActiveTime == shooting.Binfo.ID)
                    {
                        RebulletInfo = shooting;
                        skillBuffer.ActiveEffect();
                    }
                }
            }
            else
            {
                if (!buffers.ContainsKey(eventType))
                {
                    Debug.LogError("1buffers.ContainsKey(eventType) == false  eventType =" + eventType);
                    return;
                }
                // The count is taken once, but the list is re-read on each pass because
                // ActiveEffect may change buffers; the loop stops if the list shrank below i or
                // holds a null entry.
                int tempNum = buffers[eventType].Count;
                for (int i = 0; i < tempNum; i++)
                {
                    if (buffers != null && !buffers.ContainsKey(eventType)){
                        Debug.LogError("2buffers.ContainsKey(eventType) == false  eventType =" + eventType);
                        return;
                    }
                    
                    int tempNum2 = buffers[eventType].Count;
                    if (i >= tempNum2)
                    {
                        Debug.LogError("当前的Buf列表有变化没有那么多Buf了 tempNum =" + tempNum2 + "  eventType =" + eventType +"  i =" + i);
                        return;
                    }
                    if (buffers[eventType][i] == null)
                    {
                        Debug.LogError("buffers[eventType][i]  == null  eventType =" + eventType + "  i =" + i);
                        return;
                    }

                    // Remembered before the effect runs, so CutDownBuffTime(-1) can reach this
                    // buffer later.
                    if (buffers[eventType][i].effectIds.Contains(6))
                    {
                        skillBuffer = buffers[eventType][i];
                    }
                    buffers[eventType][i].ActiveEffect();
                }
            }
        }
    }

    public float Damage()
    {
        return 0;
    }

    /// <summary>
    /// Only Hurt damage fires BeAttack; the damage value is not applied to Hp here.
    /// </summary>
    public void Injured(SkillDamageType skillDamageType, int damage)
    {
        if (skillDamageType != SkillDamageType.Hurt)
        {
        }
        else
        {
            this.activeEvent(ActiveEventType.BeAttack);
            
        }
    }

    public void ChangeImage()
    {
        // Requires a SpriteRenderer on this object.
        this.GetComponent<SpriteRenderer>().sprite = sprite;
    }

    public void CutDownBuffTime(int Id, int time)
    {
        Debug.Log("Id>>>>>"+Id);
        // Id -1 targets the remembered skillBuffer; other ids search every event list.
        if (Id == -1)
        {
            Debug.Log(skillBuffer!=null);
            if (skillBuffer != null)
            skillBuffer.CutDownBuffTime(this);
            return;
        }
        List<ActiveEventType> keys = new List<ActiveEventType>(buffers.Keys);
        for (int i = 0; i < keys.Count; i++)
        {
            for (int j = 0; j < buffers[keys[i]].Count; j++)
            {
                Debug.Log(buffers[keys[i]][j].id);
                if (buffers[keys[i]][j].id == Id)
                {
                    buffers[keys[i]][j].CutDownBuffTime(this);
                    // break leaves only the inner loop, so the first matching buffer in each event
                    // list is shortened.
                    break;
                }
            }
        }

        
    }

    /// <summary>
    /// Drops only the first buffer with this id from the list for this event type, without calling
    /// that buffer's RemoveBuff.
    /// </summary>
    public void RemoveBuff(int type, int id)
    {
        if(buffers.ContainsKey((ActiveEventType)type))
        {
            for (int j = 0; j < buffers[(ActiveEventType)type].Count; j++)
            {
                if (buffers[(ActiveEventType)type][j].id == id)
                {
                    buffers[(ActiveEventType)type].RemoveAt(j);
                    break;
                }
            }
        }
    }

    public void RemoveBuff(int buffType)
    {
        List<ActiveEventType> keys = new List<ActiveEventType>(buffers.Keys);
        for (int i = 0; i < keys.Count; i++)
        {
            for (int j = 0; j < buffers[keys[i]].Count; j++)
            {
                if ((int)buffers[keys[i]][j].buffType == buffType)
                {
                    buffers[keys[i]][j].RemoveBuff();
                    buffers[keys[i]].RemoveAt(j);
                    // Steps back after RemoveAt so the element that moved into slot j is still
                    // checked: removing index 1 of three moves the old index 2 into index 1.
                    j--;
                }
            }
        }
    }

    public void addmAttacker(List<Transform> transforms)
    {
        // Replaces the list; a transform without a PlayerBase adds a null entry.
        mAttacker.Clear();
        foreach(var trans in transforms)
        {
            mAttacker.Add(trans.GetComponent<PlayerBase>());
        }
        
    }

    public void addAttack(int id ,PlayerBase playerBase)
    {
        attacker[0] = playerBase;
    }

    public void AddBuff(ActiveEventType activeEventType)
    {

    }

    /// <summary>
    /// 移除单个buff
    /// </summary>
    public void RemoveBuff()
    {
        
    }

    /// <summary>
    /// 移除buff特效
    /// </summary>
    public void RemoveBuffEff()
    {

        // Releases the visual effects but keeps every buffer in buffers.
        foreach (KeyValuePair<ActiveEventType, List<SkillBuffer>> kvp in buffers)
        {
            foreach (SkillBuffer skillBuffer in kvp.Value)
            {
                skillBuffer.ReleaseBuffEff();
            }
        }
    }

    public void OnDisable()
    {
        mattackArea = null;

        // The list itself is emptied by Init.
        for (int i = 0; i < boxCollider2Ds.Count; i++)
        {
            Destroy(boxCollider2Ds[i]);
        }
        RemoveListener();
    }

    #region 改变方向
    /// <summary>
    /// 改变方向
    /// </summary>
    public void ChangeDirection()
    {
        // Only an exact y of 0 flips to 180; any other angle resets to 0 and Direction 1.
        if (transform.localEulerAngles.y == 0)
        {
            transform.localEulerAngles = new Vector3(0, 180, 0);
            Direction = -1;
        }
        else
        {
            transform.localEulerAngles = new Vector3(0, 0, 0);
            Direction = 1;
        }
    }
    #endregion
    public void playerPauseAction()
    {
        Debug.Log("playerPauseActionplayerPauseActionplayerPauseActionplayerPauseActionplayerPauseAction");
        // Stops CommonUpdate and disables movement and normal attacks.
        pause = true;
        doMove = false;
        doNormalAttack = false;
    }

    public  void playerBegain()
    {
        // Re-enables movement and normal attacks regardless of their values before the pause.
        pause = false;
        doMove = true;
        doNormalAttack = true;
    }
}

/// <summary>
/// Pairs a target transform with a remaining count; PlayerBase keeps these in treatment and reads
/// target each frame.
/// </summary>
public class TriggerCount : IEnumerable
{
    public int Count;
    public Transform target;
    public TriggerCount(int count, Transform target)
    {
        this.Count = count;
        this.target = target;
    }

    public TriggerCount()
    {
    }

    /// <summary>
    /// Decrements first and then tests, so a count of 2 returns false and then true; a count
    /// already at 0 or below returns true on the first call.
    /// </summary>
    public bool CalculateCount()
    {
        Count--;
        if(Count <= 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Yields no elements.
    /// </summary>
    public System.Collections.IEnumerator GetEnumerator()
    {
        yield break;
    }
}
