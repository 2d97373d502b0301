/*
 * Drives a moving unit. Awake builds its path controller and subscribes to path and walk messages.
 * Initialize wires up that controller, sets layers and registers the Walk and TriggerSkill states.
 * Until birth is set the unit stays in Stop; after that, Update chooses idle, state 3 or Walk from
 * its targets and camp. Trigger events go through camp 2 handling or fall back to the player
 * handlers.
 */
using Framework;
using LuaInterface;
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Spine.Unity;

public class Monster : PlayerBase
{
    public SkeletonAnimation _skeletonAnimation
    {
        get
        {
            return skeletonAnimation;
        }

        set
        {
            skeletonAnimation = value;
        }
    }

    public bool FindPath;
    public LuaFunction SkillFunction;
    public Action action;
    public bool showPath = true;

    public Dictionary<string, Queue<LuaFunction>> _buffers = new Dictionary<string, Queue<LuaFunction>>();

    public void Awake()
    {
        // pathControl must exist before AddListener, which subscribes its Count method.
        pathControl = new PathControl();
        AddListener();
    }

    public void Start()
    {
        // Initializes only when towerInfo was set before Start; otherwise nothing happens here.
        if (towerInfo != null)
            Initialize(towerInfo);
    }

    public override void Initialize(TowerInfo info)
    {
        this.towerInfo = info;
        // birth starts false, so Update holds the unit in Stop until something else sets it.
        birth = false;
        Init();
        _collider = transform.GetComponent<Collider2D>();
        // While the collider is disabled, Unity sends no trigger callbacks for it.
        _collider.enabled = false;
        gameObject.layer = 10;
        transform.Find("AttackArea").gameObject.layer = 11;
        mstateControl.RegisterState(new Walk(this));
        mstateControl.RegisterState(new TriggerSkill(this));
        pathControl.transform = this.transform;
        pathControl.monster = this;
        ChangeDirection();
        pathControl.Start();
        pathControl.v2 = new Vector2(-100, 0);
    }

    public void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(MessageEventType.UpdateMonsterPath, pathControl.Count);
        Messenger.AddListener(MessageEventType.MonsterPointWalkFinish, MonsterPointWalkFinish);
    }

    public void MonsterPointWalkFinish()
    {
        // Raises the one-tile move event before checking whether to attack.
        activeEvent(ActiveEventType.MoveOneLattice);
        if (targets.Count > 0)
        {
            Attack();
        }
    }

    public override void Update()
    {
        if (!birth)
        {
            mstateControl.SwitchState((int)MainStateEnum.Stop);
            return;
        }
        if (!CommonUpdate())
            return;
        if (targets.Count == 0 && birth)
        {
            // Camp 2 units with no targets go to state 3; all others go to Idle.
            if (towerInfo.Camp==2)
                mstateControl.SwitchState(3);
            else
                mstateControl.SwitchState((int)MainStateEnum.Idle);
        }
        else
        {
            // A unit that cannot move, or whose attribute 6 is zero, walks with action whatever
            // its targets' positions are.
            if (!doMove || towerInfo.DicAttribute[6] == 0f)
            {
                mstateControl.SwitchState((int)MainStateEnum.Walk, action);
                return;
            }
            foreach (var item in targets)
            {
                Vector3 pos1 = item.Value.transform.position;
                // A target counts when it is almost on the same row (y within 0.035) and within
                // one and a half tiles; with TileW 1 that is 1.5 units.
                if (Math.Abs(pos1.y - transform.position.y) < 0.035f && (Vector2.Distance(pos1, transform.position) <= MapManager.Instance.TileW + MapManager.Instance.TileW / 2))
                {
                    mstateControl.SwitchState((int)MainStateEnum.Walk, action);
                    break;
                }
                // A target on layer 13 also triggers Walk, wherever it is.
                if (item.Value.gameObject.layer==13)
                {
                    mstateControl.SwitchState((int)MainStateEnum.Walk, action);
                    break;
                }
            }
          
        }
    }

    void Attack()
    {
        // Takes the first target the dictionary yields. The caller shown checks that targets is
        // non-empty, which keeps playerBase from staying null.
        PlayerBase playerBase=null;
        foreach (var item in targets)
        {
            playerBase = item.Value;
            break;
        }
        if (playerBase.towerInfo.buildingType == BuildingType.Taunt)
        {
            mstateControl.SwitchState((int)MainStateEnum.Walk);
        }else if (playerBase.towerInfo.buildingType == BuildingType.NormalTaunt)
        {
            // A NormalTaunt target sends the unit walking only while pathControl.FindPath is
            // false.
            if(!pathControl.FindPath)
                mstateControl.SwitchState((int)MainStateEnum.Walk,action);
        }
    }

    public override void OnTriggerEnter2D(Collider2D collision)
    {
        if (towerInfo.Camp == 2)
        {
            int layer = collision.gameObject.layer;
            // For camp 2, a bullet is recorded and raises BulletCollision, and a MonsterArea
            // trigger's offset is stored in colliderPos.
            if (layer == (int)LayerType.Bullet)
            {
                bullet = collision.gameObject;
                activeEvent(ActiveEventType.BulletCollision);
            }
            if (layer == (int)LayerType.MonsterArea)
                colliderPos = collision.offset;
            if (layer == (int)LayerType.AttackArea
                || layer == (int)LayerType.MonsterLayer
                || layer == (int)LayerType.Monster)
            {
                var instanceID = collision.transform.GetInstanceID();
            }
        }
        else
            PlayerOnTriggerEnter2D(collision);
    }

    public override void OnTriggerExit2D(Collider2D collision)
    {
        if (towerInfo.Camp == 2)
        {
            MonsterOnTriggerExit2D(collision);
        }
        else
            PlayerOnTriggerExit2D(collision);
    }

    void OnDestroy()
    {
        // Removes both the base and the monster subscriptions, matching the two sets added in
        // AddListener.
        base.RemoveListener();
        RemoveListener();
        action = null;
    }

    public void RemoveListener()
    {
        Messenger.RemoveListener(MessageEventType.UpdateMonsterPath, pathControl.Count);
        Messenger.RemoveListener(MessageEventType.MonsterPointWalkFinish, MonsterPointWalkFinish);
    }

    private void AddBuffers(string key, LuaFunction value)
    {
        // Appends to the queue for the key and creates the queue on first use; a duplicate value
        // is queued again.
        if (_buffers.ContainsKey(key))
        {
            _buffers[key].Enqueue(value);
            return;
        }
        Queue<LuaFunction> queue = new Queue<LuaFunction>();
        queue.Enqueue(value);
        _buffers[key] = queue;
    }

    private void OnDrawGizmos()
    {
        // listAll, paths and ends are drawn as green, red and white rectangles.
        if (!showPath)
            return;
        pathControl.listAll.ForEach(r => { otherTest.DrawRect(r, Color.green); });
        pathControl.paths.ForEach(r => { otherTest.DrawRect(r, Color.red); });
        pathControl.ends.ForEach(r => { otherTest.DrawRect(r, Color.white); });
    }
}
