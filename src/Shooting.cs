/*
 * A pooled projectile that flies one of three ways and applies damage on 2D trigger contact.
 * Initialize picks the flight from BulletInfo: a nonzero Trace homes on the target (Line), a
 * Height above zero flies a tweened Bezier arc (Parabola), and otherwise it flies straight along
 * Range[0] (NoTarget). Update moves it each frame while begain is true. OnTriggerEnter2D filters
 * hits by camp, computes damage with DoDamage, adds it to Hp, then runs CollisionEvent and
 * ResetData. ResetData fires end effects, kills tweens, resets state and hands the transform back
 * to the factory, so Initialize or ReInitialize must run before reuse.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Spine.Unity;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using Framework;

public class Shooting : MonoBehaviour
{
    public Transform target;
    /// <summary>
    /// Last frame's displacement in Line flight; once the target is gone, the bullet keeps drifting
    /// by it each frame.
    /// </summary>
    private Vector3 pos = new Vector3();
    /// <summary>
    /// Multiplies DoDamage's result, so it sets the sign and scale of the Hp change.
    /// </summary>
    public int type; 
    public int damage;
    /// <summary>
    /// Seconds left before Hide retires a shot that has not hit; ResetData sets it back to 10.
    /// </summary>
    public float nultargetTime = 10f;
    public int AttributesType;
    public bool begain;
    public Action<PlayerBase> DoResult;
    private ShootType shootType;
    private Vector2 controlPoint;
    private Vector2 startPoint;
    private Vector2 endPoint;

    private Vector3[] ParabolaPath;
    private string name;
    private bool doParabolaPath;
    /// <summary>
    /// Starts false and is set by ResetData; while it is false, a Parabola shot takes the arc
    /// branch in OnTriggerEnter2D.
    /// </summary>
    private bool doParabolaPathFinsish;
    TweenerCore<Vector3, Path, PathOptions> tc ;
    private Sequence sequence;
    public BulletInfo Binfo;
    /// <summary>
    /// Hits left on targets on the launch target's layer; set from info.Penetrate.
    /// </summary>
    private int PenetrationCount = 4;
    private Vector2 StartPos;
    /// <summary>
    /// Layer of the target at launch; only hits on this layer use the penetration branch.
    /// </summary>
    private int layer;
    private float Decay = 1;
    public Action<ShootEventType> activeEvent;
    public int camp;
    public PlayerBase playerBase;
    public TowerInfo Tinfo;
    /// <summary>
    /// Effect lists keyed by event; Initialize registers at most one entry, from Binfo.Condition.
    /// </summary>
    public Dictionary<ShootEventType, List<EffectInterface>> events = new Dictionary<ShootEventType, List<EffectInterface>>();
    public SkeletonAnimation skeletonAnimation;
    /// <summary>
    /// Units hit by this bullet; cleared only on a penetrating hit.
    /// </summary>
    public List<PlayerBase> mAttacker = new List<PlayerBase>();

    public delegate void CallBack();
    public event Callback ShootingCallBck;

    /// <summary>
    /// Runs once per arc, because Update returns early after doParabolaPath is set. The path is
    /// sampled once from StartPos via controlPoint to endPoint and followed in 1 second with
    /// Catmull-Rom smoothing, and completion releases the bullet through ResetData(true).
    /// useSafeMode is a global DOTween setting, so clearing it affects all tweens.
    /// </summary>
    public void DoParabolaPath()
    {
        doParabolaPath = true;
        if (ParabolaPath == null || ParabolaPath.Length == 0)
        {
            ParabolaPath = BezierUtils.GetBeizerList(StartPos, controlPoint, endPoint, 10);
        }
        DOTween.useSafeMode = false;
        sequence.Append(transform.DOPath(ParabolaPath, 1, PathType.CatmullRom, PathMode.TopDown2D, 10).SetEase(Ease.Linear).OnComplete(() =>
        {
            Debug.Log("OnComplete");
            ResetData(true);
        }));



    }

    /// <summary>
    /// LatticeX marks the x where MoveOneLattice last fired; speedX and slope are the NoTarget
    /// horizontal speed and dy/dx.
    /// </summary>
    private float LatticeX;
    private float speedX;
    private float slope;

    private void Update()
    {
        if (!begain)
        {
            return;
        }
        if (doParabolaPath)
        {
            return;
        }

        if (events.ContainsKey(ShootEventType.MoveOneLattice))
        {
            MoveOneLattice();
        }

        if (target != null && !target.gameObject.activeSelf)
        {
            target = null;
        }
        switch (shootType)
        {
            case ShootType.Line:
                if (target != null)
                {
                    Vector3 tmp = transform.position;
                    // Homes on the target at Binfo.VSL units per second and records the step
                    // taken.
                    transform.position = Vector3.MoveTowards(transform.position, target.position, Time.deltaTime * Binfo.VSL);
                    pos = transform.position - tmp;
                }
                else
                {
                    // Drift is per frame, not scaled by deltaTime, and Hide's timer still ends it.
                    transform.position = transform.position + pos;
                    Hide();
                }

                break;
            case ShootType.NoTarget:
                // The sign of Range[0].x picks right or left. It moves speedX per second along x
                // and speedX times slope along y, so a sign flip reverses both. With Range[0].x
                // zero it moves straight up or down at VSL.
                if (Binfo.Range[0].x != 0)
                {

                    if (Binfo.Range[0].x > 0)
                        transform.position += new Vector3(1 * Time.deltaTime * speedX, 1 * Time.deltaTime * speedX * slope);
                    else
                        transform.position -= new Vector3(1 * Time.deltaTime * speedX, 1 * Time.deltaTime * speedX * slope);
                }
                else
                {
                    if (Binfo.Range[0].y > 0)
                        transform.position += new Vector3(0, 1 * Time.deltaTime * Binfo.VSL);
                    else
                        transform.position -= new Vector3(0, 1 * Time.deltaTime * Binfo.VSL);
                }

                // Runs every frame, so nultargetTime is the shot's whole lifetime here.
                Hide();
                break;
            case ShootType.Parabola:
                DoParabolaPath();
                break;

        }
    }


    /// <summary>
    /// 行走一格触发的事件
    /// </summary>
    private void MoveOneLattice()
    {
        // Fires once per tile of horizontal travel. Example: with TileW 1 and LatticeX 0, x
        // reaching 1.05 fires the event and sets LatticeX to 1.05, so the next one fires at 2.05
        // or -0.05.
        if (Math.Abs(transform.position.x - LatticeX) >= MapManager.Instance.TileW)
        {
            activeEvent(ShootEventType.MoveOneLattice);
            LatticeX = transform.position.x;
        }
    }

    private void Hide() //未命中目标技能自动失活
    {
        // Ends through the Disappear event, not Destory, because no target was hit.
        nultargetTime -= Time.deltaTime;
        if (nultargetTime <= 0)
        {
            ResetData(true);
        }
    }

    public void InitData(Player info)
    {

    }

    /// <summary>
    /// Prepares a pooled bullet for one flight and sets begain last, so Update ignores it until
    /// everything here is set. pos is the shooter's position, and StartPos adds info.LaunchCoord to
    /// it.
    /// </summary>
    public void Initialize(TowerInfo tinfo, BulletInfo info, Vector2 pos, PlayerBase origin ,Transform target, int AttributesType, int type, Action<PlayerBase> action)
    {
        this.type = type;
        this.Tinfo = tinfo;
        this.AttributesType = AttributesType;
        this.DoResult = action;
        playerBase = origin;
        camp = origin.towerInfo.Camp;
        // Later Range edits and reads go through Binfo, not info.
        Binfo = new BulletInfo(info);
        StartPos = pos + info.LaunchCoord;
        LatticeX = StartPos.x;
        this.target = target;
        if (target != null)
            layer = target.gameObject.layer;
        PenetrationCount = info.Penetrate;
        if (info.Trace == 0)
        {
            if (info.Height > 0)
            {
                shootType = ShootType.Parabola;
                sequence = DOTween.Sequence();

                // An empty Range takes the tower's AttackAreas. A single entry sets the landing
                // point as a tile offset from pos, and any other count lands on the target, which
                // must then be non-null.
                if(Binfo.Range.Count==0)
                {
                    Binfo.Range = tinfo.AttackAreas;
                }

                if (Binfo.Range.Count == 1)
                {
                    Debug.Log(Binfo.Range[0]+"___"+ MapManager.Instance.TileW +"___"+ MapManager.Instance.TileH);
                    // Example: pos (2, 1), Range[0] (3, 0) and TileW 1.5 give endPoint (6.5, 1).
                    endPoint = pos + new Vector2(Binfo.Range[0].x * MapManager.Instance.TileW, Binfo.Range[0].y * MapManager.Instance.TileH);
                }
                else
                {
                    endPoint = target.transform.position;

                }

                // Snaps endPoint.y to the middle of the ypoint band it falls strictly inside.
                // Example: bands at -2, -1, 0 and y -1.3 give -1.5; a y on a boundary or outside
                // all bands stays as it is.
                for (int i = 0; i < MapManager.Instance.ypoint.Count - 1; i++)
                {
                    if (endPoint.y > MapManager.Instance.ypoint[i] && endPoint.y < MapManager.Instance.ypoint[i + 1])
                    {
                        endPoint = new Vector2(endPoint.x, (MapManager.Instance.ypoint[i] + MapManager.Instance.ypoint[i + 1]) / 2);
                        break;
                    }
                }
                // The Bezier control point sits at the middle x, info.Height above the start.
                controlPoint = new Vector2((StartPos.x + endPoint.x) / 2, StartPos.y + info.Height);
            }
            else
            {
                shootType = ShootType.NoTarget;

                if (Binfo.Range.Count != 0)
                {
                    // slope is the world-space dy/dx of Range[0] in tiles; an empty Range becomes
                    // (1, 0), a flat shot to the right.
                    slope = Binfo.Range[0].y * MapManager.Instance.TileH / (Binfo.Range[0].x * MapManager.Instance.TileW);
                }
                else
                {
                    Vector2 v=new Vector2(1,0);
                    Binfo.Range.Add(v);
                   slope= Binfo.Range[0].y * MapManager.Instance.TileH / (Binfo.Range[0].x * MapManager.Instance.TileW);
                }

                // Splits VSL so the total speed stays VSL. Example: VSL 5 and slope 0.75 give
                // speedX = sqrt(25 / 1.5625) = 4 and a vertical speed of 3.
                speedX=Mathf.Sqrt(Binfo.VSL * Binfo.VSL / (1+ slope * slope));
               
                // A shot straight up or down has no horizontal speed to time its way off the map by: it keeps its 10 s.
                if (Binfo.Range[0].x != 0)
                    nultargetTime = (13f - LatticeX) / speedX;
            }


        }
        else
        {
            shootType = ShootType.Line;
        }

        // z is forced to -1 whatever pos holds.
        base.transform.position = new Vector3(StartPos.x, StartPos.y, -1);

        events.Clear();
        // A positive Condition is cast to a ShootEventType and its effects are built once here;
        // events is cleared first, so a reused bullet keeps no old entries.
        if (Binfo.Condition > 0)
        {
            Debug.Log("Binfo.Condition:" + Binfo.Condition);
            ShootEventType shootEventType = (ShootEventType)Binfo.Condition;

            List<EffectInterface> resultlist = Singleton<BattleControl>.Instance.GetSkillEffectInfo(Binfo.TriggerResult,null,this);
            events.Add(shootEventType, resultlist);
        }
        // Kept if already set, so an earlier handler survives reuse.
        if (activeEvent == null)
        {
            activeEvent = DoActiveEvent;
        }
        skeletonAnimation=base.transform.GetComponent<SkeletonAnimation>();
        MeshRenderer mr= base.transform.GetComponent<MeshRenderer>();
        // Requires a MeshRenderer on the object; sortingOrder 6 is the same value the hit effect
        // gets.
        mr.sortingOrder = 6;
        if (skeletonAnimation!=null)
            skeletonAnimation.state.SetAnimation(0, "animation", true);

        begain = true;
    }

    /// <summary>
    /// Keeps shootType, Binfo and the flight points from the last Initialize; only the owner,
    /// target and result callback change before flight resumes.
    /// </summary>
    public void ReInitialize(TowerInfo tinfo, PlayerBase origin, Transform target, Action<PlayerBase> action)
    {
        this.Tinfo = tinfo;
        playerBase = origin;
        camp = origin.towerInfo.Camp;
        this.target = target;
        this.DoResult = action;
        begain = true;
    }

    /// <summary>
    /// 重置初始状态
    /// </summary>
    private void ResetData(bool disappear = false)
    {
       
        // Fires Disappear when disappear is true and Destory otherwise, before tearing down. It
        // then invokes and clears the one-shot ShootingCallBck, clears begain so Update stops at
        // once, and returns the transform to the factory.
        if (disappear)
        {
            DoActiveEvent(ShootEventType.Disappear);
        }
        else
        {
            DoActiveEvent(ShootEventType.Destory);
        }
        if (sequence!=null)
        {
            sequence.Kill();
            sequence = null;
        }
        tc = null;
        doParabolaPathFinsish = true;
        if (ShootingCallBck!=null)
        {
            ShootingCallBck();
            ShootingCallBck = null;
        }

        if (ParabolaPath != null)
        {
            ParabolaPath = null;
        }
        doParabolaPath = false;
        pos = Vector3.zero;
        nultargetTime = 10f;
        begain = false;
        Singleton<BattleControl>.Instance.objFactory.ReleaseShoot(transform);

    }





    private void OnTriggerStay2D(Collider2D collision)
    {
        
    }

    /// <summary>
    /// 射击类对象
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Ignores the shooter itself and anything without PlayerBase. A unit in Tinfo's camp only
        // gets CollisionEvent, and an enemy with Rebullet takes the bullet over with no damage.
        // Otherwise damage is computed once, and one of three branches applies it.
        if (other == null || playerBase == null || other.gameObject==playerBase.gameObject)
        {
            return;
        }

        PlayerBase pb = other.GetComponent<PlayerBase>();


        if (pb == null)
        {
            return;
        }

        if (pb.towerInfo.Camp == Tinfo.Camp)
        {
            CollisionEvent(pb);
            return;
        }

        if(pb.Rebullet &&pb.towerInfo.Camp !=Tinfo.Camp)
        {
            pb.RebulletInfo = this;
            begain = false;
            DoResult(pb);
            return;
        }

        // Negative damage lowers Hp, and pb.Hp <= -damage tests whether the hit is lethal before
        // it lands. Example: Hp 30 and damage -40 give 30 <= 40, so lastCauseHarm is recorded,
        // then Hp becomes -10.
        damage = DoDamage(pb.towerInfo);

        // Penetration branch: each hit on the launch target's layer uses up one penetration, and
        // the bullet keeps flying until the count reaches 0. Here CollisionEvent runs after
        // ResetData.
        if (other.gameObject.layer == layer && PenetrationCount > 0)
        {

            mAttacker.Clear();
            mAttacker.Add(pb);
            PenetrationCount -= 1;
            if (pb.Hp <= -damage && playerBase!=null)
            {
                pb.lastCauseHarm = playerBase;
            }
            pb.Hp += damage;
            DoResult(pb);
            // Damage for the next pierced target is scaled by Decay.
            damage = (int)(damage * Decay);
            if (PenetrationCount <= 0)
            {
                ResetData();
            }
            CollisionEvent(pb);
            return;
        }

        // An arc still in flight stops at its first enemy: CollisionEvent first, then release.
        if (shootType == ShootType.Parabola && !doParabolaPathFinsish)
        {
            if (pb.towerInfo.Camp != Tinfo.Camp)
            {
                if (pb.Hp <= -damage && playerBase != null)
                {
                    pb.lastCauseHarm = playerBase;
                }
                pb.Hp += damage;
                DoResult(pb);

                 mAttacker.Add(pb);

                CollisionEvent(pb);
                ResetData();
            }


            return;
        }
        if (pb.towerInfo.Camp != Tinfo.Camp)
        {
            Debug.Log(" shoot playerBase:" + (playerBase != null));

            if (pb.Hp <= -damage && playerBase!=null)
            {

                pb.lastCauseHarm = playerBase;
            }
            pb.Hp += damage;
            DoResult(pb);
            mAttacker.Add(pb);
            // In this branch release happens before CollisionEvent.
            ResetData();
            CollisionEvent(pb);
        }
    }

    /// <summary>
    /// 碰撞发生事件
    /// </summary>
    private void CollisionEvent(PlayerBase pb)
    {
        // Passes the hit's damage to the shooter and fires its BulletHit. SupplementCond picks who
        // triggers the Collision effects: -2 means the shooter's camp, -1 means any other camp,
        // and any other nonzero value means a unit whose prefabID equals it. camp here is the
        // shooter's, while OnTriggerEnter2D compares with Tinfo.Camp.
        playerBase.shootDamage = damage;
        playerBase.activeEvent(ActiveEventType.BulletHit);

        if (Binfo.SupplementCond!=0)
        {
     
            if (Binfo.SupplementCond == -2)
            {
                if (pb.towerInfo.Camp == camp)
                {
                    activeEvent(ShootEventType.Collision);
                }
            }
            else if (Binfo.SupplementCond == -1)
            {
                if (pb.towerInfo.Camp != camp)
                {
                    activeEvent(ShootEventType.Collision);
                }
            }
            else
            {
                if (pb.towerInfo.prefabID == Binfo.SupplementCond)
                {
                    activeEvent(ShootEventType.Collision);
                }
            }

           
        }

        // The hit effect shows only on units outside the shooter's camp.
        if (pb.towerInfo.Camp != camp)
        {
            ShowBeAttackEffect(pb.transform.position);

        }
    }

    private void ShowBeAttackEffect(Vector2 pos)
    {
        if (!string.IsNullOrEmpty(Binfo.HitEffectName))
        {
            // The effect is placed at the hit unit's position, and ReleaseEffect is added only if
            // missing.
            Singleton<BattleControl>.Instance.objFactory.CreateEffectFactory(Binfo.HitEffectName, Binfo.HitEffect, (obj) => {
                obj.GetComponent<MeshRenderer>().sortingOrder = 6;
                obj.transform.position = pos;
                if (obj.GetComponent<ReleaseEffect>() == null)
                {
                    obj.AddComponent<ReleaseEffect>();
                }

            });
        }
    }

    public void ChangeImage()
    {
        
    }

    public void CutDownBuffTime(int Id, int times)
    {
        
       

    }


    public void RemoveBuff(string type)
    {
        

    }

    public void OnDisable()
    {
        begain = false;
    }

    /// <summary>
    /// Starts every effect registered for eventType; an unregistered type does nothing.
    /// </summary>
    public void DoActiveEvent(ShootEventType eventType)
    {
        if (events.ContainsKey(eventType))
        {
            for (int i = 0; i < events[eventType].Count;i++)
            {
                Debug.Log(events[eventType][i].GetType());
                events[eventType][i].Start();
            }
        }
    }

    /// <summary>
    /// A hit is critical when roll (0 to 99) is at most attribute 10. The base is
    /// (attack[AttributesType] * Precent / 100 + Value) * (1 + a11) + a12. It is then scaled by (1
    /// + a13 - defender's 14), doubled on a critical, raised by a15 minus defender's 16, kept at 1
    /// or more, capped at defender's 17 times MaxHp, and multiplied by type. Example: 100, 150 and
    /// 10 with a11 0.1 and a12 4 give 180; a13 0.2, d14 0.1 and a critical give 396; d16 6 gives
    /// 390; the cap 0.5 × 600 gives 300; type -1 gives -300.
    /// </summary>
    private int DoDamage(TowerInfo defender)
    {
        int roll = UnityEngine.Random.Range(0, 100);
        int critical = 0;
        if (roll <= Tinfo.DicAttribute[10])
        {
            critical = 1;
        }

        int baseDamage = (int)((Tinfo.DicAttribute[AttributesType] * (Binfo.Precent / 100f) + Binfo.Value) * (1 + Tinfo.DicAttribute[11]) + Tinfo.DicAttribute[12]);

        float hitDamage = Mathf.Max(baseDamage * (1 + Tinfo.DicAttribute[13] - defender.DicAttribute[14]) * (1 + critical) + Tinfo.DicAttribute[15] - defender.DicAttribute[16], 1.0f);
        
        return (int)Mathf.Min(hitDamage, defender.DicAttribute[17] * defender.MaxHp) * type;
    }



    private void OnDestroy()
    {
        // Completes and kills tweens on this transform so none run on a destroyed object.
        transform.DOKill(true);

    }
}

/// <summary>
/// Flight modes chosen in Initialize.
/// </summary>
public enum ShootType
{
    Line = 0,
    NoTarget = 1,
    Parabola = 2
}
