/*
 * Shows the loading screen while a scene loads. It takes progress messages and percentages from
 * the scene manager's loading event and writes them to a label and a progress bar. The handler is
 * subscribed on awake and removed on close.
 */
using System;
using UnityEngine;
using BrateLix.HUD.Windows;
using BrateLix.Scene;
using BrateLix.Resources;
using BralaVio.FightCorpse.Common;

namespace BralaVio.FightCorpse.HUD.Windows
{
	public class SceneLoadingWindow : BaseWindow
	{
		public UISlider ProgressBar;
		public UILabel labMessage;
		public UITexture textRandom;
		public UILabel labHD;
		public UILabel labFSM;
		public Transform LoadingIcon;
		
		public override void OnAwake()
		{
			base.OnAwake();
			//防止重复绑定
			SceneManager.Instance.OnLoadingSenceDelegateEvent -= new LoadingSenceProgressDelegateEvent(this.LoadingSenceDelegateEvent);
			SceneManager.Instance.OnLoadingSenceDelegateEvent += new LoadingSenceProgressDelegateEvent(this.LoadingSenceDelegateEvent);
			labHD.text = string.Empty;
			// Replaces the literal two-character sequence \n in the text with real line breaks.
			labFSM.text = LanguageManager.Instance.GetValueByKey("FANG_CHENMI_INFO").Replace("\\n", Environment.NewLine);
		}
	
		private void LoadingSenceDelegateEvent(string txtMessage, int percent)
		{
			if (labMessage != null && labMessage.transform != null)
			{
				// A percent of 45 shows "message(45%)" and sets the bar to 0.45. A percent of zero
				// or less shows only the message and leaves the bar as it is.
				if (percent > 0)
				{
					labMessage.text = txtMessage + "(" + percent + "%)";
					ProgressBar.value = percent / 100.0f;
				}
				else
				{
					labMessage.text = txtMessage;
				}
			}
			
		}
		public override void OnClose(GameObject button)
		{
			SceneManager.Instance.OnLoadingSenceDelegateEvent -= new LoadingSenceProgressDelegateEvent(this.LoadingSenceDelegateEvent);
			base.OnClose(button);
		}
		
		/// <summary>
		/// Picks one of five backgrounds. The name is "0" plus a number from 1 to 5, because
		/// Random.Range with int arguments excludes its upper bound.
		/// </summary>
		private void LoadRandBG()
		{
			string randid = "0" + UnityEngine.Random.Range(1, 6);
			textRandom.mainTexture = ResourcesManager.Instance.LoadTexture("LoadingBG/"+randid);
		}
	}
}
