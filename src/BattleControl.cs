/*
 * Central battle state holder: it tracks live units by id, the monster count, skill points and
 * display flags, and turns skill result ids into effect objects. Lua drives much of it. Lua fills
 * EffectInfo through BattleControl.GetSkillResultInfo, and LevelControl.GetMonsterCount is called
 * when the monster count reaches zero. Units register through AddAllData and leave through
 * RemoveData, which also removes their id from every other unit's target table. Player preferences
 * and an appended text file give simple persistence, and ShowHp switches a UI child together with
 * a camera culling bit.
 */
using LuaInterface;
using System.Collections.Generic;
using Framework;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System.IO;

public class BattleControl : Singleton<BattleControl>
{
    public bool doguide;
    public bool showHp;
    public int maxsp;
    public int sp = 100;
    public int speed = 0;
    public bool gameOver;

    public ObjFactory objFactory = new ObjFactory();
    public List<Transform> allData = new List<Transform>();

    List<Vector3> MonsterStartPos = new List<Vector3>();//记录怪物的初始位置

    public List<Vector2> skill_1 = new List<Vector2>();//施加技能的坐标位置集合
    public List<Vector2> skill_2 = new List<Vector2>();

    public Dictionary<string, int> buildings = new Dictionary<string, int>();    
    public Dictionary<string, int> monsters = new Dictionary<string, int>();

    public Dictionary<int, PlayerBase> players = new Dictionary<int, PlayerBase>();   

    private int _monsterCount = -1;
    /// <summary>
    /// Lua is notified only when the count is set to exactly zero. The -1 used by ReSetMonsterCount
    /// and InitFactory never triggers the call.
    /// </summary>
    public int MonsterCount { 
        get { return _monsterCount; }
        set { 
            _monsterCount = value;
            if (value==0) {
                LuaFramework.Util.CallFunction("LevelControl.GetMonsterCount", value);
            } 
        } 
    }

    public TowerInfo HingeInfo;

    public string fileName;
    public bool DeleteStatus;

    public void Awake()
    {
    }

    public void ReSetMonsterCount()
    {
        // -1 marks a count that has not been set yet. It passes through the setter without
        // reaching Lua, and the field assignment that follows stores the same value again.
        MonsterCount = -1;
        _monsterCount = -1;
    }

    public void Start() { }

    public void InitFactory()
    {
        // This writes the field directly and bypasses the setter. An existing factory is kept, and
        // a new one is made only when the field is null.
        _monsterCount = -1;
        if (objFactory == null)
        {
            objFactory = new ObjFactory();
        }
    }

    public void Init()
    {
    }

    /// <summary>
    /// Acts as an upsert. Registering a second time under the same id replaces the earlier unit
    /// instead of throwing, as Dictionary.Add alone would.
    /// </summary>
    public void AddAllData(int id, PlayerBase playerBase)
    {
        if (players.ContainsKey(id))
        {
            players[id] = playerBase;
        }
        else
        {
            players.Add(id, playerBase);
        }
    }

    /// <summary>
    /// The target purge runs even when the id was never registered, so other units still drop their
    /// references to it.
    /// </summary>
    public void RemoveData(int id)
    {
        if (players.ContainsKey(id))
        {
            players.Remove(id);
        }
        RemoveTarget(id);
    }

    /// <summary>
    /// Only each unit's own targets table is changed, not players itself, so removing entries
    /// inside this foreach is allowed.
    /// </summary>
    public void RemoveTarget(int id)
    {
        foreach (var item in players)
        {
            if (item.Value.targets.ContainsKey(id))
            {
                item.Value.targets.Remove(id);
            }
        }
    }

    public List<Transform> shoots = new List<Transform>();
    /// <summary>
    /// The || short-circuits, so ReleaseShoot is called only for entries that are non-null and
    /// active. Entries that fail any test are removed, and the index steps back so the next item is
    /// not skipped. The list is cleared at the end in every case.
    /// </summary>
    public void ReleaseShoots()
    {
        for (int i = 0; i < shoots.Count; i++)
        {
            if (shoots[i]==null|| !shoots[i].gameObject.activeSelf ||
                !objFactory.ReleaseShoot(shoots[i]))
            {
                shoots.RemoveAt(i);
                i--;
            }
        }
        shoots.Clear();
    }

    /// <summary>
    /// Builds one effect per id, in input order. Lua fills the same EffectInfo for each id, and its
    /// bufferId picks the effect class, which takes only the params it needs. A bufferId that
    /// matches no case yields null and is dropped, so the result can be shorter than effectIds. An
    /// empty input gives an empty list.
    /// </summary>
    public List<EffectInterface> GetSkillEffectInfo(List<int> effectIds, PlayerBase player, Shooting shooting = null, int damage = 0)
    {
        List<EffectInterface> effects = new List<EffectInterface>();
        EffectInfo effectInfo = new EffectInfo();
        string param1;
        string param2;
        string param3;
        string param4;
        foreach (var effectId in effectIds)
        {
            // Because the object is reused, any field Lua leaves unset still holds the value from
            // the previous id.
            LuaFramework.Util.CallFunction("BattleControl.GetSkillResultInfo", effectId, effectInfo);
            param1 = effectInfo.param1;//Buff
            param2 = effectInfo.param2;//time or prob
            param3 = effectInfo.param3;//Res or target
            param4 = effectInfo.param4;//power
            EffectInterface eff = null;
            switch ((BuffResultClass)effectInfo.bufferId)
            {
                case BuffResultClass.AddBuff:
                    eff = new AddBuffer(player, shooting, param1, param2);
                    break;
                case BuffResultClass.CastSkill:
                    eff = new ReleaseSkills(player, shooting, param1);
                    break;
                case BuffResultClass.ChangeAttributeValue:
                    eff = new ChangeAttributes(player, shooting, param1,param2,param3);
                    break;
                case BuffResultClass.ChangeAttribute:
                    eff = new TransformAttributes(player, param1,param2,param3);
                    break;
                case BuffResultClass.Controlled:
                    eff = new UnderControl(player, param1, param2,param3);
                    break;
                case BuffResultClass.CreateNpc:
                    eff = new CreateObj(player,shooting, param1, param2, param3);
                    break;
                case BuffResultClass.SuckBlood:
                    eff = new RestoringHp(player, shooting, param1, damage);
                    break;
                case BuffResultClass.ChangeShape:
                    eff = new ChangeImage(player, shooting, param1, param4);
                    break;
                case BuffResultClass.ChangeCamp:
                    eff = new ChangeCamp(player, param1);
                    break;
                case BuffResultClass.CutCalcNum:
                    eff = new BuffCutDown(player, shooting, param1, param2);                    
                    break;
                case BuffResultClass.RemoveBuff:
                    eff = new RemoveBuff(player, param1,param2);
                    break;
                case BuffResultClass.MovePos:
                    eff = new ObjMove(player,shooting, param1,param2,param3);
                    break;
                case BuffResultClass.PlayEffect:
                    eff = new playEffect(player, shooting, param1, param4);
                    break;
                case BuffResultClass.Toxicosis:
                    eff = new DecreaseHP(player, param1, damage);
                    break;
                case BuffResultClass.Destroy:
                    eff = new playDestory(player, shooting, param1,param2,param3);
                    break;
                case BuffResultClass.FireBullet:
                    eff = new Bulleting(player, shooting, param1, damage);
                    break;
                case BuffResultClass.Probability:
                    eff = new RandomSkill(player, shooting, param1,param4, damage,param2);
                    break;
                case BuffResultClass.PlayAction:
                    eff = new playAnimation(player, param4);
                    break;
                case BuffResultClass.CutdownCD:
                    eff = new SkillCutdown(param1, param2);
                    break;
                case BuffResultClass.CutdownBuildExpend:
                    eff = new BuildEnergyCut(param1, param2,param3,param4);
                    break;
                case BuffResultClass.ChangeHp:
                    eff = new ChangeHp(player, param1,param2,param3,param4);
                    break;
                case BuffResultClass.ShakeScene:
                    eff = new CameraShake(param1, param2);
                    break;
                case BuffResultClass.Talk:
                    eff = new ShowText(player,param1,param2,param3,param4);
                    break;
                case BuffResultClass.ReverseBullet:
                    eff = new ReflexBullet(player,param1);
                    break;
                case BuffResultClass.HaveBuff:
                    eff = new BuffTeam(player,param1,param2,param3,param4);
                    break;
                case BuffResultClass.HpCompare:
                    eff = new HpEvent(player,param1,param2,param3,param4);
                    break;
                case BuffResultClass.TagetNumChangeHp: //效果命中目标数量
                    eff = new ChangeDamage(player,param1,param2,param3,param4);
                    break;
                case BuffResultClass.ImproveEffectBySkillId://皇家精华消耗法力增加条件:指定技能id
                    eff = new ChangeDamageById(player, param1, param2,param4);
                    break;
                case BuffResultClass.ImproveEffectByEnergy://增加条件:指定法力条件
                    eff = new JudgeCurrentEnergy(player, param1, param2, param4);
                    break;
                case BuffResultClass.CutdownSkillCost://技能消耗法力降低
                    eff = new ReduceEnergy(param1, param2,param3,param4);
                    break;
                
            }

            if (eff != null)
            {
                effects.Add(eff);
            }
        }

        return effects;
    }

    public BattleControl GetBattleControl()
    {
        return this;
    }

    /// <summary>
    /// Stored under the Ids key, which ReadPlayerprefs reads back.
    /// </summary>
    public void WriteInPlayerprefs(string Ids)
    {
        Debug.Log(Ids);
        PlayerPrefs.SetString("Ids", Ids);
    }

    public void WriteInGuideStep(string Ids)
    {
        PlayerPrefs.SetString("Guide", Ids);
    }

    public string ReadGuideStep()
    {
       return PlayerPrefs.GetString("Guide");
    }

    /// <summary>
    /// Besides returning the Ids preference, this refreshes doguide and showHp from the Main
    /// component on the GameManager object. Those flags are only current after this call.
    /// </summary>
    public string ReadPlayerprefs()
    {
        doguide = GameObject.Find("GameManager").GetComponent<LuaFramework.Main>().DoGuide;
        showHp = GameObject.Find("GameManager").GetComponent<LuaFramework.Main>().showHp;
        return PlayerPrefs.GetString("Ids");
    }

    public string ReadPlayerprefsByName(string name)
    {
        return PlayerPrefs.GetString(name);
    }

    public void WriteInPlayerprefsByName(string name,string value)
    {
        Debug.Log("WriteInPlayerprefs:" + value);
        PlayerPrefs.SetString(name, value);
    }

    /// <summary>
    /// Appends to a text file named after fileName in a fixed Record folder. The folder is created
    /// first so AppendAllText does not fail on a missing directory, and repeated calls add to the
    /// same file.
    /// </summary>
    public void WriteTxt(string data)
    {
        var path = Path.Combine("E:/Projects/Client/HFramework/Record", fileName + ".txt");
        var directory = Path.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(directory)) System.IO.Directory.CreateDirectory(directory);
        File.AppendAllText(path, data);
    }

    public static PlayerBase EnergyHub = null;
    /// <summary>
    /// Mirrors whether ShowHp last showed or hid the Image child.
    /// </summary>
    public static bool HP_SHOW = false;
    /// <summary>
    /// In effect a toggle. If the Image child is active, or num is 0, it is hidden and bit 22 is
    /// cleared from the BattleCamera culling mask; otherwise it is shown and the bit is set. For
    /// example, num 1 while the Image is already active takes the first branch and hides it.
    /// </summary>
    public void ShowHp(GameObject obj,int num)
    {         
        if (obj.transform.Find("Image").gameObject.activeSelf|| num == 0)
        {
            obj.transform.Find("Image").gameObject.SetActive(false);
            GameObject.Find("BattleCamera").GetComponent<Camera>().cullingMask &= ~(1 << 22);
            HP_SHOW = false;
        }
        else if (!obj.transform.Find("Image").gameObject.activeSelf || num == 1)
        {
            obj.transform.Find("Image").gameObject.SetActive(true);
            GameObject.Find("BattleCamera").GetComponent<Camera>().cullingMask |= (1 << 22);
            HP_SHOW = true;
        }
    }
}

/// <summary>
/// Filled by Lua for each id in GetSkillEffectInfo. The params start empty rather than null.
/// </summary>
public class EffectInfo
{
    public int bufferId;
    public string param1 = string.Empty;
    public string param2 = string.Empty;
    public string param3 = string.Empty;
    public string param4 = string.Empty;
}
