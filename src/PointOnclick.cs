/*
 * Shows a tooltip after a 0.3-second press on a button and hides it on release. OnPointerDown
 * starts Timers, which sets Btn to 1, finds the tip through TipTip by the parent's name, measures
 * both rects and places the tip by quadrant in TipPosition. OnPointerUp stops Timers, hides the
 * tip and starts EndTimer, which clears Btn 0.3 seconds later. Each TipTip call also re-runs the
 * matching callback through Util.CallFunction.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using LuaFramework;
public class PointOnclick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
   /// <summary>
   /// Shared by every instance: 1 while a held press is being shown, 0 once EndTimer runs.
   /// </summary>
   public static   int Btn = 0;
   public Image img1;
   public GameObject img2;
   private Vector2 pos;
   private Rect rec1;
   private Rect rec2;
   /// <summary>
   /// Sums of half the button and half the tip sizes, set in Timers before TipPosition reads them.
   /// </summary>
   private float halfHeights;
   private float halfWidths;
   /// <summary>
   /// Quadrant center compared against pos, chosen per parent in TipTip.
   /// </summary>
   float x;
   float y;
   //按键按下时执行
   public void TipPosition()
    {
        //图片在中心右上
        if (pos.x >= x && pos.y > y)
        {
            // With the skill center (370, -240), a button at (400, -100) lands here, and the tip
            // goes left by halfWidths / 1.5 and down by halfHeights.
            Debug.Log("1");
            // The offsets keep the tip clear of the button: heights 100 and 200 give halfHeights 150.
            TipTip().GetComponent<Image>().rectTransform.localPosition = new Vector2(pos.x - halfWidths / 1.5f, pos.y - halfHeights);
        }
        //在中心左上
        else if (pos.x < x && pos.y >= y)
        {
            TipTip().GetComponent<Image>().rectTransform.localPosition = new Vector2(pos.x + halfWidths, pos.y - halfHeights);
            Debug.Log("2");
        }
        //在中心左下
        else if (pos.x < x && pos.y < y)
        {
            // Below the center the tip is raised by only half of halfHeights.
            TipTip().GetComponent<Image>().rectTransform.localPosition = new Vector2(pos.x + halfWidths, pos.y + halfHeights / 2);
            Debug.Log("3");
        }
        //在中心右下
        else if (pos.x >= x && pos.y <= y)
        {
            // A point to the right with y exactly equal to the center's y falls through to here.
            TipTip().GetComponent<Image>().rectTransform.localPosition = new Vector2(pos.x - halfWidths / 1.5f , pos.y + halfHeights/2);
            Debug.Log("4");
        }
        TipTip().SetActive(true);
    }

    //鼠标按下调用
    public void OnPointerDown(PointerEventData eventData)
    {        
        // Started by name so the string form of StopCoroutine in OnPointerUp can stop it; a
        // release within 0.3 seconds stops it before the tip appears.
        StartCoroutine("Timers");              
    }
    //鼠标抬起调用
    public void OnPointerUp(PointerEventData eventData)
    {
        StopCoroutine("Timers");
        // Calls TipTip again, so the callback for this item runs on release too.
        TipTip().SetActive(false);
        StartCoroutine("EndTimer");

    }
    /// <summary>
    /// The 0.3-second delay keeps Btn at 1 briefly after release before resetting it and calling
    /// MainView.DisableSkillBtn with 0.
    /// </summary>
    IEnumerator EndTimer()
    {
        yield return new WaitForSecondsRealtime(0.3f);
        Btn = 0;        
        StopCoroutine("EndTimer");
        Util.CallFunction("MainView.DisableSkillBtn", 0);
        yield break;
    }
    public GameObject TipTip()
   {
        //技能
        if (gameObject.transform.parent.name.Contains("SkillPoint"))
        {
            // Skill buttons: the tip is the shared TipBg under MainView.
            x = 370;
            y = -240;
            //MainView
            Util.CallFunction("MainView.SkillItem", gameObject);
            //技能
            img2 = GameObject.Find("Canvas").transform.Find("MainView/ShuNiuSkill/Tip/TipBg").gameObject ;
        }
        //食物
        else if (gameObject.transform.parent.name == "Left_Grid")
        {
            x = 0;
            y = 0;
            //培养舱
            Transform trans = GameObject.Find("Canvas").transform.Find("TechLabView");
            //冷藏舱
            Transform trans1 = GameObject.Find("Canvas").transform.Find("TrainRoomView");
            //出发站
            Transform trans2 = GameObject.Find("Canvas").transform.Find("ExpeditionView");
            //储藏室
            Transform trans3 = GameObject.Find("Canvas").transform.Find("RefrigeratorView");
            //百宝箱
            Transform trans4 = GameObject.Find("Canvas").transform.Find("ShelvesView");
       
            // Only the first open view in this order is used.
            if (null != trans)
            {
                Util.CallFunction("TechLabView.BagFood", gameObject);
                img2= GameObject.Find("Canvas").transform.Find("TechLabView/FeedPanel/FoodTip/Popout").gameObject;
            }

            else if (null!= trans1)
            {
                Util.CallFunction("TrainRoomView.BagFood", gameObject);
                 img2 = GameObject.Find("Canvas").transform.Find("TrainRoomView/FeedPanel/FoodTip/Popout").gameObject;
            }
        
            else if (null != trans2)
            {
                Util.CallFunction("ExpeditionView.BagFood", gameObject);
                 img2 = GameObject.Find("Canvas").transform.Find("ExpeditionView/FeedPanel/FoodTip/Popout").gameObject;
            }
        
            else if (null != trans3)
            {
                Util.CallFunction("RefrigeratorView.BagFood", gameObject);
                 img2 = GameObject.Find("Canvas").transform.Find("RefrigeratorView/FeedPanel/FoodTip/Popout").gameObject;
            }

            else if (null != trans4)
            {
                Util.CallFunction("ShelvesView.BagFood", gameObject);
                 img2 = GameObject.Find("Canvas").transform.Find("ShelvesView/FeedPanel/FoodTip/Popout").gameObject;
            }
        
        }
      
        else if (gameObject.transform.parent.name == "Left")
        {
            // For Left only the center changes; img2 keeps whatever it last held.
            x =  -207;
            y = 5;
        }
        else if(gameObject.transform.parent.name == "GridList")
        {
            //出发站
            Transform trans2 = GameObject.Find("Canvas").transform.Find("ExpeditionView");
            Transform trans3 = GameObject.Find("Canvas").transform.Find("RefrigeratorView");
            x = -184;
            y = -94;
            // ExpeditionView wins when both views are open; their tip paths differ, under BagPanel
            // and Freezer.
            if (null != trans2)
            {
                Util.CallFunction("ExpeditionView.ItemFood", gameObject);
                img2 = GameObject.Find("Canvas").transform.Find("ExpeditionView/BagPanel/FoodTip/Popout").gameObject;
            }
            //储藏室
            else if (null != trans3)
            {
                Util.CallFunction("RefrigeratorView.ItemFood", gameObject);
                img2 = GameObject.Find("Canvas").transform.Find("RefrigeratorView/Freezer/FoodTip/Popout").gameObject;
            }

        }
        return img2;
    }
    //协程计时
    IEnumerator Timers()
    {
        // Real-time wait, so a paused time scale does not delay the tip.
        yield return new WaitForSecondsRealtime(0.3f);
        //技能操作中
        Btn = 1;
        //获取到本身图片
        img1 = gameObject.GetComponent<Image>();
        //获取到要显示出来的图片
        TipTip().GetComponent<Image>();
        //获取到本身图片所在的坐标
        pos = img1.rectTransform.localPosition;
        //获取到图片自身rect属性
        rec1 = img1.rectTransform.rect;
        //获取到要显示出来的图片rect属性
        rec2 = TipTip().GetComponent<Image>().rectTransform.rect;
        //按键图片的长，宽和显示图片的长，宽各于2的和
        halfHeights = rec1.height / 2 + rec2.height / 2;
        halfWidths =  rec1.width / 2  + rec2.width / 2;       
        // A non-interactable button still sets Btn and calls DisableSkillBtn with 1, but shows no
        // tip.
        if (gameObject.GetComponent<Button>().interactable == true)
        {
            TipPosition();//技能提示框位置
        }
        Util.CallFunction("MainView.DisableSkillBtn", 1);
    }

}
