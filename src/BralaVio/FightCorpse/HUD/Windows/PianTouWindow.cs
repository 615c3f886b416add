/*
 * Plays a sequence of slides from textureArr. Initialize parks every texture two screen widths to
 * the right, slides the first one to the center over 1.1 s, plays sound 1014, and makes any click
 * on the window call ShowNext. Each click slides the current texture off to the left and brings
 * the next one in. After the last slide, PianTouEndDelegateEvent fires when set and the window
 * closes.
 */
using UnityEngine;
using BrateLix.HUD.Windows;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.Audio;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class PianTouWindow : BaseWindow
    {
        public UITexture[] textureArr;
        /// <summary>
        /// 片头结束的事件
        /// </summary>
        public DelegateEvent PianTouEndDelegateEvent;


        /// <summary>
        /// Index of the texture currently on screen.
        /// </summary>
        private int index = 0;

        public override void OnAwake()
        {
            transform.FindChild("Anchor/Anchor/btnNext/Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_288");
            base.OnAwake();
        }

        public override void Initialize()
        {
            base.Initialize();

            foreach (UITexture tex in textureArr)
            {
                tex.transform.localPosition = new Vector3(Screen.width * 2, 0, 0);
            }
            TweenPosition.Begin(textureArr[0].gameObject, 1.1f, Vector3.zero);
            gameObject.AddComponent<UIEventListener>().onClick = OnNext;
            AudioManager.Instance.PlaySound(SoundsManager.Instance.GetAudioVoById(1014), gameObject);
        }

        private void ShowNext()
        {
            // With three textures, clicks move index to 1 and 2; the third click makes it 3, which
            // is not below 3, so the sequence ends.
            ++index;
            if (index < textureArr.Length)
            {
                TweenPosition.Begin(textureArr[index - 1].gameObject, 1.1f, new Vector3(-Screen.width * 2, 0, 0));
                textureArr[index].gameObject.SetActive(true);
                TweenPosition.Begin(textureArr[index].gameObject, 1.1f, Vector3.zero);
            }
            else
            {
                if (PianTouEndDelegateEvent != null)
                {
                    PianTouEndDelegateEvent();
                }
                Close();
            }



        }

        private void OnNext(GameObject go)
        {
            ShowNext();
        }
    }
}
