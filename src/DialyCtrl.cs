using System;
using UnityEngine;

public class DialyCtrl
{
	private const string Key_DialyDay = "DialyDay";
	
	private const string Key_DialyIndex = "DialyIndex";
	
	private static DialyCtrl mInstance;
	
	public static DialyCtrl Instance
	{
		get
		{
			if (DialyCtrl.mInstance == null)
			{
				DialyCtrl.mInstance = new DialyCtrl();
			}
			return DialyCtrl.mInstance;
		}
	}
	
	public int DialyIndex
	{
		get
		{
			int result = 0;
			result = PlayerPrefs.GetInt("DialyIndex");
			return result;
		}
	}
	
	public bool canDialy
	{
		get
		{
			DateTime dateTime = this.GetDialyDate();
			DateTime d = DateTime.Today;
			Debug.Log("上次签到=" + dateTime);
			Debug.Log("当前日期=" + d);
			return d > dateTime;
		}
	}
	
	private DialyCtrl()
	{
	}
	
	public void SaveDialyDate()
	{
		PlayerPrefs.SetString("DialyDay", DateTime.Today.ToString());
		PlayerPrefs.SetInt("DialyIndex", this.DialyIndex + 1);
	}
	
	private DateTime GetDialyDate()
	{
		DateTime result = DateTime.Today.AddDays(-1.0);
		string @string = PlayerPrefs.GetString("DialyDay");
		if (@string != null && @string != string.Empty)
		{
			result = Convert.ToDateTime(@string);
		}
		return result;
	}
}
