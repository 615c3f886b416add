/*
 * Shows or hides a marker object through isNotice, whose setter also sets noticeGo's active state.
 * Awake sizes the marker to 28 by 28, applies the current flag, and starts a 0.25 s PingPong scale
 * tween up to 1.5 times.
 */
using UnityEngine;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.Configs;
using BralaVio.FightCorpse.VO;
using BrateLix.Net;
using BralaVio.FightCorpse.Scene;
using BrateLix.HUD.Windows;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class NoticeItem : MonoBehaviour
    {
        public GameObject noticeGo;
        bool _isNotice = false;
        [HideInInspector]
        public bool isNotice
        {
            set {
                _isNotice = value;
                noticeGo.SetActive(_isNotice);
            }
            get { return _isNotice; }
        }

        private void Awake()
        {
            UISprite noticeUI = noticeGo.GetComponent<UISprite>();
            noticeUI.width = 28;
            noticeUI.height = 28;
            noticeGo.SetActive(_isNotice);
            // TweenScale.Begin scales from the marker's current scale, so it pulses between that
            // scale and 1.5.
            TweenScale scale = TweenScale.Begin(noticeGo, 0.25f, Vector3.one * 1.5f);
            scale.style = UITweener.Style.PingPong;
        }
    }
}
