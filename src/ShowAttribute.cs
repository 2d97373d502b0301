/*
 * Shows and hides a unit's stat panel through Lua calls. A touch that begins over a unit collider
 * picks that unit and calls BattleView.CSCallshowAttribute with its towerInfo. Releasing the mouse
 * button or the pointer calls BattleView.HideAttribute. OnPointerDown reopens the panel for the
 * last picked unit, once per press, and mywindowfunction with GetLabelStyle draws the same stats
 * with IMGUI.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using LuaFramework;
public class ShowAttribute : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    bool windowshow = true;

    private PlayerBase player;

    Rect windowrect = new Rect(700, 20, 800, 600);

    float startX = 10, startY = 10, height = 10;
    float width = 100, preY = 30;
    bool down = false;

    private StringBuilder buffName = new StringBuilder();

    private void Update()
    {

        if(Input.touches.Any(x=>x.phase==TouchPhase.Began))
        {
            int mask = 1280;
            // Uses the screen point from Input.mousePosition, not the touch, and only colliders in
            // the layer mask; the first hit's PlayerBase is used directly.
            Collider2D[] hit = Physics2D.OverlapPointAll(Camera.main.ScreenToWorldPoint(Input.mousePosition),mask);
            if (hit.Length > 0)
            {

                player = hit[0].GetComponent<PlayerBase>();


                Util.CallFunction("BattleView.CSCallshowAttribute", player.towerInfo);

            }
        }

        if(Input.GetMouseButtonUp(0))
        {
            down = false;
            Util.CallFunction("BattleView.HideAttribute");
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Debug.Log("OnPointerDown________________");
        // down keeps one press from showing the panel twice; OnPointerUp and a mouse-up clear it.
        if (player != null && player.towerInfo != null && !down)
        {
            Util.CallFunction("BattleView.CSCallshowAttribute", player.towerInfo);
            down = true;
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        down = false;
        Debug.Log("OnPointerUp_________________");
        Util.CallFunction("BattleView.HideAttribute");
    }

  

    private void OnGUI()
    {
    }

    /// <summary>
    /// IMGUI window body. Each label moves startY down by preY before drawing, so rows start at 50
    /// and are 30 apart. buffName is emptied, then buff names are joined with a trailing "|", and
    /// the whole window area is draggable.
    /// </summary>
    private void mywindowfunction(int windowid)
    {
        startX = 10;
        startY = 20;
        width = 1000;
        height = 20;



        UnityEngine.GUI.Label(new Rect(startX, startY += preY, width, height), "生命值:" + player.towerInfo.Hp, GetLabelStyle());
        UnityEngine.GUI.Label(new Rect(startX, startY += preY, width, height), "移动速度:" + player.towerInfo.DicAttribute[6], GetLabelStyle());
        UnityEngine.GUI.Label(new Rect(startX, startY += preY, width, height), "行动间隔:" + player.towerInfo.DicAttribute[1], GetLabelStyle());
        UnityEngine.GUI.Label(new Rect(startX, startY += preY, width, height), "攻击力:" + player.towerInfo.DicAttribute[9], GetLabelStyle());
        UnityEngine.GUI.Label(new Rect(startX, startY += preY, width, height), "暴击:" + player.towerInfo.DicAttribute[10], GetLabelStyle());

        

        foreach (SkillInfo info in player.towerInfo.skillInfo)
        {
            UnityEngine.GUI.Label(new Rect(startX, startY += preY, width, height), "携带技能:" + info.Name, GetLabelStyle());
        }

        UnityEngine.GUI.Label(new Rect(startX, startY += preY, width, height), "[减伤" + player.towerInfo.DicAttribute[14]*100 + "%,减伤" + player.towerInfo.DicAttribute[16]+"]", GetLabelStyle());

        buffName.Remove(0, buffName.Length);
        foreach (var item in player.buffers)
        {
            foreach (var item1 in item.Value)
            {
                buffName.Append(item1.name + "|");
            }
        }
        UnityEngine.GUI.Label(new Rect(startX, startY += preY, width, height), "buff:"+buffName, GetLabelStyle());

        UnityEngine.GUI.DragWindow(new Rect(0f, 0f, 10000f, 10000f));
    }

    /// <summary>
    /// Builds a new style on each call: font size 30 with light blue text.
    /// </summary>
    UnityEngine.GUIStyle GetLabelStyle()
    {
        UnityEngine.GUIStyle s = new UnityEngine.GUIStyle();
        s.fontSize = 30;
        s.normal.textColor = new Color(0.1796875f, 0.63671875f, 1);
        return s;
    }
}
