/*
 * Runs the same real-time mm:ss clock as IsClock_2 but with its own static fields, so both can run
 * at once on different Text components. InitTime must follow Awake, since it writes to the cached
 * Text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using LuaFramework;

public class IsClock_3 : MonoBehaviour 
{
    int startHTtime;
    int gameHTtime;
    static DateTime dateTime;
	static float currentTime = 0f;
	static bool isOpen = false;
	static Text showText = null;
	    static string str;
	static bool typetime=false;
	private static float lastRealtimeTime=0;

	void Awake()
	{
		showText = GetComponent<Text>();
	}
	void Update()
	{
		UpdateTime();
	}
	public static void InitTime(float time,string strtype = "",bool timetype=false)
	{

		currentTime = time;
		isOpen = true;
		dateTime = DateTime.Parse(DateTime.Now.ToString("2018-08-28 00:00:00")).AddSeconds(currentTime);
		showText.text = dateTime.ToString("mm:ss");
		str = strtype;
		Debug.Log(typetime+"typetime");
		typetime = timetype;//false为减
		lastRealtimeTime = Time.realtimeSinceStartup;
	}
	public void UpdateTime()
	{
		if(isOpen)
		{
			// A count-up started at zero never enters this branch and shows Loading on the first
			// frame.
			if (currentTime > 0)
			{
				if(typetime)
				{
					// Real elapsed time is used, so the clock keeps pace when Time.timeScale is
					// changed.
					currentTime += Time.realtimeSinceStartup - lastRealtimeTime;
				}
				else
				{
					currentTime -= Time.realtimeSinceStartup - lastRealtimeTime; 
				}

				lastRealtimeTime = Time.realtimeSinceStartup;
				dateTime = DateTime.Parse(DateTime.Now.ToString("2018-08-28 00:00:00")).AddSeconds(currentTime);
				// str is prepended to the pattern, so its characters are read as format
				// specifiers.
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
