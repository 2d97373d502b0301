/*
 * Draws a toggleable in-game cheat console with Unity's immediate-mode GUI: each OnGUI pass lays
 * out ten numbered sections inside one scroll view, keeping text field contents in string fields
 * between passes. Button presses parse those strings and act on the battle either directly,
 * through MapManager, DamageArea, BattleControl and Time, or by calling script functions by name
 * through Util.CallFunction and Util.CallFunctionObj. Positions typed as "row,column" become a map
 * cell, and the units found there are filtered by prefab ID, then removed, given new health or
 * replaced. The layout cursor is rebuilt from offX and zero on every pass.
 */
using UnityEngine;
using LuaFramework;
using Framework;
using Framework.Helper;
using System.Collections.Generic;

public class GM : MonoBehaviour
{
    private Rect rect = new Rect(Screen.width / 2f - 300, 100, 900, 900);
    /// <summary>
    /// Visible frame of the scroll view, placed from the screen width at the moment the component
    /// is created, so a later resolution change does not move it.
    /// </summary>
    private Rect rect1 = new Rect(Screen.width / 2f - 800, 100, 900, 900);


    /// <summary>
    /// Scroll offset returned by BeginScrollView and passed back on the next pass; it has to
    /// persist between calls or the view would snap back to the top.
    /// </summary>
    private Vector2 scrollViewVector = Vector2.zero;

    //  内部文本
    private string innerText = "I am inside the ScrollView";

    private float lableW = 300;

    private float lableH = 50;
    /// <summary>
    /// offX is where each section's rows restart horizontally; prex and _prex are horizontal steps
    /// after labels, prey is the drop from a section title to its input row, and lineY the drop to
    /// the next section title.
    /// </summary>
    private float offX = 200;
    private float prex = 50;
    private float prey = 30;
    private float _prex = 20;

    /// <summary>
    /// Layout cursor shared by the whole pass; each control advances it, so moving or removing a
    /// control shifts everything drawn after it.
    /// </summary>
    private float startx;
    private float starty;

    private float lineY = 50;
    /// <summary>
    /// Text field contents, grouped by section, kept as strings between passes and parsed only when
    /// that section's button is pressed.
    /// </summary>
    private string txt = "";
    private string Id="";
    private string count = "";

    private string txt1 = "";
    private string Id1 = "";

    private string txt2 = "";
    private string Id2 = "";
    private string count2 = "";


    private string txt3 = "";
    private string Id3 = "";
    private string Id3_1 = "";
    /// <summary>
    /// When set, section four checks every unit found at the cell instead of only the first.
    /// </summary>
    private bool all = false;

    private string Id4 = "";
    private string count4 = "";

    private string speed = "";

    private string Id5 = "";
    /// <summary>
    /// Time scale saved by the pause button and restored by the start button; it starts at normal
    /// speed.
    /// </summary>
    private float CurrenttimeScale = 1;


    /// <summary>
    /// All controls below the toggle are drawn only while this is on.
    /// </summary>
    private bool showGm;

	private void OnGUI()
	{
        // The toggle is drawn outside the scroll view, so it stays reachable while the console is
        // hidden.
        showGm = GUI.Toggle(new Rect(Screen.width / 2f - 300, 30, 100, 100), showGm, "GM控制台");

        if (!showGm)
            return;

        // OnGUI runs several times per frame, so the cursor has to be reset each pass or the
        // layout would drift.
        startx = offX;
        starty = 0f;

		// The 1000 by 1300 content area is larger than the 900 by 900 frame, which is what lets
		// the sections scroll.
		scrollViewVector = GUI.BeginScrollView(rect1,
            scrollViewVector, new Rect(0f, 0f, 1000, 1300));
        GUI.Label(new Rect(startx, starty, lableW, lableH), "1.可任意抹除场上任何一个、多个单位", GetLabelStyle());
        startx += _prex;
        GUI.Label(new Rect(startx, starty += prey, lableW, lableH), "坐标", GetLabelStyle2());
        startx += prex;
        txt = GUI.TextField(new Rect(startx, starty, 50, 30), txt, GetLabelStyleText());
        startx += 50;
        GUI.Label(new Rect(startx, starty, lableW, lableH), "单位ID", GetLabelStyle2());
        startx += 70;
        Id = GUI.TextField(new Rect(startx, starty, 100, 30), Id, GetLabelStyleText());
        startx += 100;
        GUI.Label(new Rect(startx, starty, lableW, lableH), "数量", GetLabelStyle2());
        startx += prex;
        count = GUI.TextField(new Rect(startx, starty, 50, 30), count, GetLabelStyleText());
        startx += 60;
        if (GUI.Button(new Rect(startx, starty, 50, 30), "确定"))
        {
            // Turns the typed "row,column" into map indices: rows counts from the other side of a
            // five-row grid and column becomes zero-based, so "2,3" gives rows 3 and column 2.
            // int.Parse throws on text that is not a number.
            int rows = 5 - int.Parse(txt.Split(',')[0]);
            int column = int.Parse(txt.Split(',')[1]) - 1; 
            Vector2 monsterStartPos = MapManager.Instance.GetMonsterStartPos(column, rows);
            List<Vector2> lst = new List<Vector2>() { new Vector2(0,0) };
            // Units returned by getTarget for the single zero offset at the cell's start position
            // are then filtered by prefabID, so other unit types in the same result are left
            // alone.
            List<Transform> li = Framework.MonoSingleton<DamageArea>.Instance.getTarget(lst, monsterStartPos, 1280, 1, false, 1);
            foreach (Transform transform in li)
            {
                PlayerBase temp= transform.GetComponent<PlayerBase>();
                if (temp.towerInfo.prefabID == int.Parse(Id))
                {
                    transform.GetComponent<PlayerBase>().ForceDeath(true, false);
                }
            }
        }

        startx = offX;
        GUI.Label(new Rect(startx, starty += lineY, lableW, lableH), "2.可添加任意种类、任意数量的单位到任意位置", GetLabelStyle());
        startx += _prex;
        GUI.Label(new Rect(startx, starty += prey, lableW, lableH), "坐标", GetLabelStyle2());
        startx += prex;
        txt1 = GUI.TextField(new Rect(startx, starty, 50, 30), txt1, GetLabelStyleText());
        startx += 50;
        GUI.Label(new Rect(startx, starty, lableW, lableH), "单位ID", GetLabelStyle2());
        startx += 70;
        Id1 = GUI.TextField(new Rect(startx, starty, 100, 30), Id1, GetLabelStyleText());
        startx += 100;
        if (GUI.Button(new Rect(startx, starty, 50, 30), "确定"))
        {
            int rows = 5 - int.Parse(txt1.Split(',')[0]);
            int column = int.Parse(txt1.Split(',')[1]) -1;
            TowerInfo towerInfo = new TowerInfo();
            // The script function fills towerInfo from the typed ID before the factory uses it,
            // and the callback initializes the spawned Monster with that same object.
            Util.CallFunctionObj("BattleControl.GetNpcInfoKey", int.Parse(Id1), towerInfo);
            BattleControl.Instance.objFactory.CreateObjFactory(towerInfo, (obj) =>
            {
                obj.gameObject.GetComponent<Monster>().Initialize(towerInfo);
                // A random horizontal shift of up to a quarter unit either way keeps several units
                // added to one cell from sitting at exactly the same point; adding a Vector3 to
                // the Vector2 goes through Unity's implicit conversion.
                float randomX=Random.Range(-0.25f, 0.25f);
                Vector2 v = MapManager.Instance.GetMonsterStartPos(column, rows) + new Vector3(randomX, 0, 0);
                obj.transform.position = v;
            });
        }

        startx = offX;
        GUI.Label(new Rect(startx, starty += lineY, lableW, lableH), "3.调整场上一切单位的当前生命值（含能量枢纽的当前能量值)", GetLabelStyle());
        startx += _prex;
        GUI.Label(new Rect(startx, starty += prey, lableW, lableH), "坐标", GetLabelStyle2());
        startx += prex;
        txt2 = GUI.TextField(new Rect(startx, starty, 50, 30), txt2, GetLabelStyleText());
        startx += 50;
        GUI.Label(new Rect(startx, starty, lableW, lableH), "单位ID", GetLabelStyle2());
        startx += 70;
        Id2 = GUI.TextField(new Rect(startx, starty, 100, 30), Id2, GetLabelStyleText());
        startx += 100;
        GUI.Label(new Rect(startx, starty, lableW, lableH), "数值", GetLabelStyle2());
        startx += prex;
        count2 = GUI.TextField(new Rect(startx, starty, 50, 30), count2, GetLabelStyleText());
        startx += 100;
        if (GUI.Button(new Rect(startx, starty, 50, 30), "确定"))
        {
            // ID 0 is taken as the energy value rather than a unit: it sets sp and passes it to
            // the view script, with no position lookup.
            if (int.Parse(Id2) == 0)
            {
                BattleControl.Instance.sp= int.Parse(count2);
                Util.CallFunctionObj("BattleView.testPower", BattleControl.Instance.sp);
                // Unity needs every BeginScrollView matched by EndScrollView within the same pass,
                // so the view is closed before this early return.
                GUI.EndScrollView();
                return;
            }
            int rows = 5 - int.Parse(txt2.Split(',')[0]);
            int column = int.Parse(txt2.Split(',')[1]) -1;
            Vector2 monsterStartPos = MapManager.Instance.GetMonsterStartPos(column, rows);
            List<Vector2> lst = new List<Vector2>() { new Vector2(0, 0) };
            List<Transform> li = Framework.MonoSingleton<DamageArea>.Instance.getTarget(lst, monsterStartPos, 1280, 1, false, 1);
            foreach (Transform transform in li)
            {
                PlayerBase temp = transform.GetComponent<PlayerBase>();
                if (temp.towerInfo.prefabID == int.Parse(Id2))
                {
                    // Both the cap and the current health are set to the typed value, so 500
                    // leaves the unit at 500 of 500 whatever it had before.
                    transform.GetComponent<PlayerBase>().maxHp = int.Parse(count2);
                    transform.GetComponent<PlayerBase>().Hp = int.Parse(count2);
                }
            }
        }

        startx = offX;
        GUI.Label(new Rect(startx, starty += lineY, lableW, lableH), "4.变更场上任何单位", GetLabelStyle());
        startx += _prex;
        GUI.Label(new Rect(startx, starty += prey, lableW, lableH), "坐标", GetLabelStyle2());
        startx += prex;
        txt3 = GUI.TextField(new Rect(startx, starty, 50, 30), txt3, GetLabelStyleText());
        startx += 50;
        GUI.Label(new Rect(startx, starty, lableW, lableH), "ID1", GetLabelStyle2());
        startx += 70;
        Id3 = GUI.TextField(new Rect(startx, starty, 100, 30), Id3, GetLabelStyleText());
        startx += 100;
        GUI.Label(new Rect(startx, starty, lableW, lableH), "ID2", GetLabelStyle2());
        startx += 70;
        Id3_1 = GUI.TextField(new Rect(startx, starty, 100, 30), Id3_1, GetLabelStyleText());
        startx += 100;
        all = GUI.Toggle(new Rect(startx, starty, 80, lableH),
            all, "全部");
        startx += 100;
        if (GUI.Button(new Rect(startx, starty, 50, 30), "确定"))
        {
            int rows = 5 - int.Parse(txt3.Split(',')[0]);
            int column = int.Parse(txt3.Split(',')[1]) -1;
            Vector2 monsterStartPos = MapManager.Instance.GetMonsterStartPos(column, rows);
            List<Vector2> lst = new List<Vector2>() { new Vector2(0, 0) };
            List<Transform> li = Framework.MonoSingleton<DamageArea>.Instance.getTarget(lst, monsterStartPos, 1280, 1, false, 1);
            // With "all" off, only the first result is looked at, even if its prefabID does not
            // match: 3 results give a count of 1, and an empty result gives 0, so the loop does
            // not run.
            int count = all ? li.Count : Mathf.Min(1, li.Count);
            Debug.Log("count:" + count);
            for (int i = 0; i < count; i++)
            {
                PlayerBase targetTemp = li[i].GetComponent<PlayerBase>();
                Debug.Log(targetTemp.towerInfo.prefabID == int.Parse(Id3));
                if (targetTemp.towerInfo.prefabID == int.Parse(Id3))
                {
                    // targetTemp and v are fresh on each iteration, so each factory callback
                    // places its new unit where its own old unit stood and only then removes that
                    // old unit.
                    Vector2 v = targetTemp.transform.position;
                    TowerInfo towerInfo = new TowerInfo();
                    Util.CallFunctionObj("BattleControl.GetNpcInfoKey", int.Parse(Id3_1), towerInfo);
                    BattleControl.Instance.objFactory.CreateObjFactory(towerInfo, (obj) =>
                    {
                        obj.gameObject.GetComponent<PlayerBase>().towerInfo = towerInfo;
                        obj.transform.position = v;
                        targetTemp.ForceDeath(false, false);
                    });
                }
            }
        }
        startx = offX;
        GUI.Label(new Rect(startx, starty += lineY, lableW, lableH), "5.添加手牌", GetLabelStyle());
        startx += 50;
        GUI.Label(new Rect(startx, starty += prey, lableW, lableH), "ID", GetLabelStyle2());
        startx += 70;
        Id4 = GUI.TextField(new Rect(startx, starty, 100, 30), Id4, GetLabelStyleText());
        startx += 100;
        GUI.Label(new Rect(startx, starty, lableW, lableH), "数量", GetLabelStyle2());
        startx += 70;
        count4 = GUI.TextField(new Rect(startx, starty, 100, 30), count4, GetLabelStyleText());
        startx += 100;
        if (GUI.Button(new Rect(startx, starty, 50, 30), "确定"))
        {
            // Both fields are parsed before the call, so a blank field throws before anything
            // reaches the script.
            Util.CallFunction("BattleControl.AddBuildings", int.Parse(Id4), int.Parse(count4));
        }

        startx = offX;
        GUI.Label(new Rect(startx, starty += lineY, lableW, lableH), "6.停止/开启系统刷怪", GetLabelStyle());
        startx += 100;
        // Both buttons only forward to script functions for the level's monster spawning; no state
        // is kept here.
        if (GUI.Button(new Rect(startx, starty += prey, 50, 30), "停止"))
        {
            Util.CallFunction("LevelControl.PauseCreateMonster");
        }
        startx += 100;
        if (GUI.Button(new Rect(startx, starty, 50, 30), "开启"))
        {
            Util.CallFunction("LevelControl.StartCreateMonster");
        }

        startx = offX;
        GUI.Label(new Rect(startx, starty += lineY, lableW, lableH), "7.调整游戏整体速度", GetLabelStyle());
        GUI.Label(new Rect(startx, starty += prey, 100, 30), "游戏速度", GetLabelStyle2());
        startx += 100;
        speed = GUI.TextField(new Rect(startx, starty, 30, 30), speed, GetLabelStyleText());
        startx += 100;
        if (GUI.Button(new Rect(startx, starty, 50, 30), "确定"))
        {
            // Sets Unity's global time scale, which also scales Time.deltaTime for every script:
            // "2" doubles speed, while "0" freezes time like the pause button but does not save
            // the old scale for the start button.
            Time.timeScale = float.Parse(speed);
        }

        startx = offX;
        GUI.Label(new Rect(startx, starty += lineY, lableW, lableH), "8.游戏暂停", GetLabelStyle());
        startx += 100;
        if (GUI.Button(new Rect(startx, starty += prey, 50, 30), "暂停"))
        {
            // The current speed is saved so that "开始" can restore it rather than resetting to 1; a press while
            // paused keeps the speed saved before.
            if (Time.timeScale != 0)
                CurrenttimeScale = Time.timeScale;
            Time.timeScale = 0;
        }
        startx += 100;
        if (GUI.Button(new Rect(startx, starty, 50, 30), "开始"))
        {
            Time.timeScale = CurrenttimeScale;
        }


        startx = offX;
        GUI.Label(new Rect(startx, starty += lineY, lableW, lableH), "9.随时开始某个关卡", GetLabelStyle());
        GUI.Label(new Rect(startx, starty += prey, 100, 30), "关卡ID", GetLabelStyle2());
        startx += 100;
        Id5 = GUI.TextField(new Rect(startx, starty, 70, 30), Id5, GetLabelStyleText());
        startx += 100;
        if (GUI.Button(new Rect(startx, starty, 50, 30), "确定"))
        {
            Util.CallFunction("BattleView.ReStartForEditor",int.Parse(Id5));
        }

        startx = offX;
        GUI.Label(new Rect(startx, starty += lineY, lableW, lableH), "10.结束战斗", GetLabelStyle());
        startx += 100;
        if (GUI.Button(new Rect(startx, starty += prey, 50, 30), "失败"))
        {
            Util.CallFunction("BattleView.GameFail");
        }
        startx += 100;
        if (GUI.Button(new Rect(startx, starty, 50, 30), "胜利"))
        {
            Util.CallFunction("BattleView.GameWin");
        }


        // Closes the scroll view opened at the top; every pass that gets past the toggle reaches
        // either this or the early close in section three.
        GUI.EndScrollView();
	}
	/// <summary>
	/// Section titles use 22-point light blue text, with colour channels given as fractions of 256.
	/// </summary>
	private GUIStyle GetLabelStyle()
	{
		GUIStyle guistyle = new GUIStyle ();
		guistyle.fontSize = 22;
		guistyle.normal.textColor = new Color (46.0f / 256f, 163.0f / 256f, 1, 1);
		return guistyle;
	}
	/// <summary>
	/// Field labels use 22-point white text.
	/// </summary>
	private GUIStyle GetLabelStyle2()
	{
		GUIStyle guistyle = new GUIStyle ();
		guistyle.fontSize = 22;
		guistyle.normal.textColor = Color.white;
		return guistyle;
	}

    /// <summary>
    /// Text fields are based on GUI.skin.textField, with 22-point white text.
    /// </summary>
    private GUIStyle GetLabelStyleText()
    {
        GUIStyle guistyle = new GUIStyle();
        guistyle = GUI.skin.textField;
        guistyle.fontSize = 22;
        guistyle.normal.textColor = Color.white;
        return guistyle;
    }

}
