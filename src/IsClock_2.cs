/*
 * Shows a mm:ss countdown or count-up on the attached Text, driven by unscaled real time. Awake
 * caches the Text, and InitTime seeds the static state. Each Update then adds or subtracts the
 * real seconds since the last frame until the value is no longer above zero, and then shows
 * Loading.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using LuaFramework;

public class IsClock_2 : MonoBehaviour 
{
    /// <summary>
    /// All state is static, so only the Text cached by the last Awake is updated.
    /// </summary>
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
	public  static void InitTime(float time,string strtype = "",bool timetype = false)
	{
		
		currentTime = time;
		isOpen = true;
		// Adding seconds to a fixed midnight makes mm:ss read minutes and seconds: 125 gives
		// 02:05, and hours are dropped.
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
			if (currentTime > 0)
			{
				if(typetime)
				{
					currentTime += Time.realtimeSinceStartup - lastRealtimeTime;
				}
				else
				{
					currentTime -= Time.realtimeSinceStartup - lastRealtimeTime; 
				}
				 lastRealtimeTime =Time.realtimeSinceStartup;
	
				dateTime = DateTime.Parse(DateTime.Now.ToString("2018-08-28 00:00:00")).AddSeconds(currentTime);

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
