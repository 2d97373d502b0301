/*
 * Shows a countdown or count-up in mm:ss on a Text. All state is static, so every instance shares
 * one timer and showText is the Text of whichever instance ran Awake last; InitTime must come
 * after an Awake. Each Update moves currentTime by the real time since the previous update,
 * unaffected by time scale.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class IsClock_1 : MonoBehaviour
{

    private static DateTime dateTime;

    private static float currentTime;

    private static bool isOpen;

    private static Text showText;

    private static string str;

    private static bool typetime;

    private static float lastRealtimeTime;
    

    void Awake()
    {
        showText = GetComponent<Text>();
    }

    void Update()
    {
        UpdateTime();
    }

    /// <summary>
    /// 初始化倒计时文本
    /// </summary>
    public static void InitTime(float time, string strtype = "",bool timetype = false)
    {

        // -1 stops the updates and leaves the current text as it is.
        if (time == -1)
        {
            isOpen = false;

            return;
        }

        currentTime = time;
        isOpen = true;

        dateTime = System.DateTime.Parse(System.DateTime.Now.ToString("2018-08-28 00:00:00")).AddSeconds(currentTime);
        showText.text = dateTime.ToString("mm:ss");
        str = strtype;
        Debug.Log(typetime+ "typetime");
        typetime = timetype;
        lastRealtimeTime = Time.realtimeSinceStartup;
    
    }
    /// <summary>
    /// 更新倒计时事件
    /// </summary>
    public void UpdateTime()
    {
        if (isOpen)
        {
            // At or below zero the text becomes Loading and the timer stops, so InitTime(0) shows
            // 00:00 only until the next Update.
            if (currentTime > 0 )
            {
                
                if (typetime)
                {
                    currentTime += Time.realtimeSinceStartup - lastRealtimeTime ;
                }
                else
                {
                    currentTime -= Time.realtimeSinceStartup - lastRealtimeTime;

                }
                
                lastRealtimeTime = Time.realtimeSinceStartup;

                dateTime = System.DateTime.Parse(System.DateTime.Now.ToString("2018-08-28 00:00:00")).AddSeconds(currentTime);
                // str is prepended to the format, so its letters act as format characters unless
                // quoted; only minutes and seconds show, so 3725 seconds reads 02:05.
                showText.text = dateTime.ToString(str+"mm:ss");
            }
            else
            {
                showText.text = "Loading";
                isOpen = false;
            }
        }
    }
}
