/*
 * Title widget that starts transparent, fades in 0.3 s after start, and uses isNotice to toggle a
 * notice marker and its scale tween.
 */
using BrateLix.HUD.Windows;
using UnityEngine;

namespace BrateLix.HUD.Windows
{
	public class HomeObjectTitle : BaseWindow
	{
		public UILabel txtTitle;

		public GameObject noticeGo;
		private bool _isNotice;
		[HideInInspector]
		public bool isNotice
		{
			get { return _isNotice; }
			set
			{
				_isNotice = value;
				noticeGo.SetActive(_isNotice);
				GetComponent<TweenScale>().enabled = _isNotice;
			}
		}

		public override void OnAwake()
		{
			TweenAlpha.Begin(gameObject, 0, 0);
			base.OnAwake();
		}

		public override void OnStart()
		{
			// Reapplies the stored flag, so a value set before start is shown.
			noticeGo.SetActive(_isNotice);
			base.OnStart();
			Invoke("AlphaShow", 0.3f);
		}

		private void AlphaShow()
		{
			TweenAlpha.Begin(gameObject, 1f, 1);
		}

	}
}
