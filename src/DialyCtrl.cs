/*
 * Tracks a once-a-day check-in in PlayerPrefs: one key holds the last check-in date as text,
 * another counts check-ins. canDialy is true when today is later than the saved date, and
 * SaveDialyDate stores today and adds one to the count.
 */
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
			return PlayerPrefs.GetInt(Key_DialyIndex);
		}
	}
	
	public bool canDialy
	{
		get
		{
			DateTime lastDay = this.GetDialyDate();
			DateTime today = DateTime.Today;
			Debug.Log("上次签到=" + lastDay);
			Debug.Log("当前日期=" + today);
			return today > lastDay;
		}
	}
	
	private DialyCtrl()
	{
	}
	
	public void SaveDialyDate()
	{
		// Written with DateTime.ToString and read back with Convert.ToDateTime, both using the
		// current culture's format.
		PlayerPrefs.SetString(Key_DialyDay, DateTime.Today.ToString());
		PlayerPrefs.SetInt(Key_DialyIndex, this.DialyIndex + 1);
	}
	
	private DateTime GetDialyDate()
	{
		// With no saved date, yesterday is used, so a first run can always check in.
		DateTime result = DateTime.Today.AddDays(-1.0);
		string savedDay = PlayerPrefs.GetString(Key_DialyDay);
		if (savedDay != null && savedDay != string.Empty)
		{
			result = Convert.ToDateTime(savedDay);
		}
		return result;
	}
}
