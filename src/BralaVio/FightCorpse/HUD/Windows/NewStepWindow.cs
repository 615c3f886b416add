/*
 * Runs a tutorial guide one step at a time from a NewStepVO. ShowStep lays out the avatar, arrow,
 * effect, click hotspot and mask from the step's fields, then types the message out through
 * repeated Invokes of ShowText. Clicks go to OnDoClick, which first completes any unfinished text.
 * Otherwise it reports updatestep to NewStepManager and acts on clickfunction: the next step,
 * closing, entering the home scene, or forwarding a click to a target object. curIndex, the
 * pending invokes and both listeners' onClick are shared by ShowStep, ShowText and OnDoClick, and
 * _curNewStepVO must be set before OnStart calls ShowStep.
 */
using System;
using System.Linq;
using BrateLix.HUD.Windows;
using UnityEngine;
using BralaVio.FightCorpse.VO.Funciton;
using BralaVio.FightCorpse.Utils;
using BralaVio.FightCorpse.Scene.NewStep;
using BrateLix.HUD;
using BralaVio.FightCorpse.Scene;
using BrateLix.Scene;
using BralaVio.FightCorpse.VO;
using BralaVio.FightCorpse.Configs;
using BralaVio.FightCorpse.Audio;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class NewStepWindow : BaseWindow
    {
        public GameObject arrowSprite;//箭头
        public UILabel labMessage;
        public GameObject offsetGo;
        public GameObject btnClick;
        public GameObject messageGo;
        public UISprite clickbg;

        public UISprite txtbg;
        public UIAnchor anchorAvatar;
        public UIAnchor anchorMessage;
        public UIAnchor anchorHand;
        public GameObject[] messageArrow;
        public BoxCollider boxCollider;
        public GameObject effectGo;
        /// <summary>
        /// Step being shown; assigned through CurNewStepVO before OnStart and replaced by
        /// ShowNextStep.
        /// </summary>
        private NewStepVO _curNewStepVO;

        /// <summary>
        /// Set only for handside 1; FixedUpdate copies its world position to offsetGo on every
        /// tick.
        /// </summary>
        private Transform followTarget = null;
        public GameObject avatarGo;

        /// <summary>
        /// Parsed from the step's clickszie; x and y size clickbg, the whole vector sizes
        /// boxCollider, and a zero vector means the step has no hotspot.
        /// </summary>
        private Vector3 clickSize;
        /// <summary>
        /// 点击按钮
        /// </summary>
        public ClickButtonDelegateEvent OnClickButtonDelegateEvent;

        public NewStepVO CurNewStepVO
        {
            get { return _curNewStepVO; }
            set { _curNewStepVO = value; }
        }

        public override void OnAwake()
        {
            base.OnAwake();
        }

        /// <summary>
        /// Number of characters the next ShowText tick shows. For message "Hi", the ticks show "H"
        /// and then "Hi", and curIndex 3 then ends the chain.
        /// </summary>
        int curIndex = 1;

        public override void OnStart()
        {
            // The whole window and btnClick share one handler; OnDoClick tells them apart by its
            // go argument.
            gameObject.AddComponent<UIEventListener>().onClick = OnDoClick;
            btnClick.AddComponent<UIEventListener>().onClick = OnDoClick;
            base.OnStart();
            ShowOnTop();
            ShowStep();
            

        }

        /// <summary>
        /// 显示一部引导
        /// </summary>
       public void  ShowStep()
        {
            // A previous step may still be typing; without cancelling, two ShowText chains would
            // write into the same label, and its hand may still be due to show again.
            CancelInvoke("ShowText");
            CancelInvoke("ShowAnimation1");
            followTarget = null;

            arrowSprite.SetActive(true);
            effectGo.SetActive(true);
            SetEeffctRenderQueue(effectGo);
            _curNewStepVO.status = 1;

            labMessage.text = string.Empty;

            // Clicks on the window stay off until ShowText has shown at least one character, so a
            // tap on it during the 0.5 s delay cannot skip the step; a hotspot is wired below.
            gameObject.GetComponent<UIEventListener>().onClick = null;
            btnClick.GetComponent<UIEventListener>().onClick = null;
            // A message of only whitespace hides the avatar along with the text box anchor.
            if (_curNewStepVO.message.Trim() == string.Empty)
            {
                anchorAvatar.gameObject.SetActive(false);
            }
            else
            {
                anchorAvatar.gameObject.SetActive(true);
            }
            // avatarpos 1 puts the avatar bottom-left; any other value puts it at the left.
            if (_curNewStepVO.avatarpos == 1)
            {
                anchorAvatar.side = UIAnchor.Side.BottomLeft;
            }
            else
            {
                anchorAvatar.side = UIAnchor.Side.Left;
            }
            // handside -1 and 2 hide the arrow and effect. 0 scrolls the home scene to keyObject.
            // 1 makes the hand follow keyObject found under windowsPanel. Any other value leaves
            // the arrow and effect shown.
            switch (_curNewStepVO.handside)
            {
                case -1:
                    arrowSprite.SetActive(false);
                    effectGo.SetActive(false);
                    break;
                case 0:
                    // The cast throws InvalidCastException if the current scene is not a
                    // HomeScene.
                    HomeScene homeScene = (HomeScene)SceneManager.Instance.CurrentSence;
                    homeScene.MoveTo((_curNewStepVO.keyObject));
                    offsetGo.transform.localPosition = VectorUtils.String2Vet3(_curNewStepVO.goPosition);
                    break;
                case 1:
                    followTarget = HUDManager.windowsPanel.transform.FindChild(_curNewStepVO.keyObject);
                    break;
                case 2:
                    arrowSprite.SetActive(false);
                    effectGo.SetActive(false);
                    break;
            }
            // The child "go" receives goPosition for every handside, not only for 0.
            offsetGo.transform.FindChild("go").localPosition = VectorUtils.String2Vet3(_curNewStepVO.goPosition);

            arrowSprite.transform.localRotation = Quaternion.Euler(0, 0, _curNewStepVO.arrowRotation);
            arrowSprite.transform.localPosition = VectorUtils.String2Vet3(_curNewStepVO.arrowPosition);
            clickSize = VectorUtils.String2Vet3(_curNewStepVO.clickszie);
            clickbg.width = (int)clickSize.x;
            clickbg.height = (int)clickSize.y;
            if (boxCollider != null)
            {
                boxCollider.size = clickSize;
            }
            if (_curNewStepVO.mask == 1)
            {
                bgmask.SetActive(true);
            }
            else
            {
                bgmask.SetActive(false);
            }
            // Only with a hotspot size and a target (followed, or handside 0) are the arrow and
            // effect hidden until ShowAnimation1 runs after 0.5 s. btnClick is armed at once, so
            // the hotspot works before typing starts. If keyObject is not found for handside 1,
            // followTarget stays null and this branch is skipped.
            if (clickSize != Vector3.zero)
            {
                if (followTarget != null || _curNewStepVO.handside == 0)
                {
                    arrowSprite.SetActive(false);
                    effectGo.SetActive(false);
                    Invoke("ShowAnimation1", 0.5f);
                    btnClick.GetComponent<UIEventListener>().onClick = OnDoClick;
                }

            }

            // Typing restarts at the first character after the same 0.5 s delay.
            curIndex = 1;
            Invoke("ShowText", 0.5f);
        }
        /// <summary>
        /// Invoked 0.3 s after ShowNextStep, matching the message tween's duration.
        /// </summary>
        private void DelayBringForward()
        {
            NGUITools.BringForward(gameObject);
        }

        /// <summary>
        /// Parks messageGo one screen width to the left and adds a TweenPosition that slides it to
        /// (230, 120) after 0.1 s over 0.3 s.
        /// </summary>
        public override void OnShowAnimationEnd()
        {
            base.OnShowAnimationEnd();
            Vector3 orignal = messageGo.transform.localPosition;
            orignal.x = -Screen.width;
            messageGo.transform.localPosition = orignal;
            TweenPosition tweenPosition = messageGo.AddComponent<TweenPosition>();
            tweenPosition.delay = 0.1f;
            tweenPosition.duration = 0.3f;
            tweenPosition.from = orignal;
            tweenPosition.to = new Vector3(230f, 120f, 0f);
        }

        private void OnDoClick(GameObject go)
        {
            // While text is still typing, a click on the window completes it instead of acting.
            // For a 10-character message at curIndex 4, curIndex becomes 10, ShowText shows all 10
            // and moves curIndex to 11, so the next click falls through. Clicks on btnClick always
            // skip this branch.
            if (_curNewStepVO.message.Length >= curIndex && btnClick != go)
            {
                curIndex = _curNewStepVO.message.Length;
                CancelInvoke("ShowText");
                ShowText();
                return;
            }

            // An updatestep of 0 sends nothing; any other value is reported before the click
            // action runs.
            if(_curNewStepVO.updatestep!=0)
            {
                NewStepManager.Instance.SendNewStep(_curNewStepVO.updatestep.ToString());
            }
            

            // -1 and unknown values do nothing, leaving the step on screen. 0 advances. 1 closes.
            // 2 shows the boss in NewStepScene. 3 goes home. 4 and 7 click a home-scene object. 5
            // and 6 forward the click to a HUD button. Advance or close then follows as each case
            // shows.
            switch (_curNewStepVO.clickfunction)
            {
                case -1:
                    break;
                case 0:
                    ShowNextStep();
                    break;
                case 1:
                    Close();
                    break;
                case 2:
                    NewStepScene newStepScene = (NewStepScene)SceneManager.Instance.CurrentSence;
                    newStepScene.ShowBoss();
                    Close();
                    break;
                case 3:
                    // Sent in addition to any updatestep already sent above.
                    NewStepManager.Instance.SendNewStep("1");
                    SceneManager.Instance.EnterHomeScence();
                    Close();
                    break;
                case 4:

                    HomeScene homeScene = (HomeScene)SceneManager.Instance.CurrentSence;

                    // GameObject.Find matches by name and returns only active objects.
                    homeScene.OnClickObject(GameObject.Find(_curNewStepVO.keyObject));
                    ShowNextStep();
                    break;
                case 5:
                    ClickButton();
                    ShowNextStep();
                    break;
                case 6:
                    ClickButton();
                    Close();
                    break;
                case 7:
                    HomeScene homeScene1 = (HomeScene)SceneManager.Instance.CurrentSence;
                    homeScene1.OnClickObject(GameObject.Find(_curNewStepVO.keyObject));
                    Close();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Forwards the guide click to keyObject under windowsPanel. The listener's onClick is used
        /// when set; otherwise a press down and up is sent through onPress. A target without a
        /// UIEventListener is left untouched.
        /// </summary>
        private void ClickButton()
        {
            Transform transform = HUDManager.windowsPanel.transform.FindChild(_curNewStepVO.keyObject);
            UIEventListener uiEvent = transform.GetComponent<UIEventListener>();
            if (uiEvent != null)
            {
                if (uiEvent.onClick != null)
                {
                    transform.GetComponent<UIEventListener>().onClick(transform.gameObject);
                }
                else
                {
                    transform.GetComponent<UIEventListener>().onPress(transform.gameObject, true);
                    transform.GetComponent<UIEventListener>().onPress(transform.gameObject, false);
                }

                
            }
        }

        /// <summary>
        /// 显示下一步
        /// </summary>
        private void ShowNextStep()
        {
            // A null next step ends the guide. CurStep is updated before ShowStep, so the manager
            // already points at the step being shown.
            _curNewStepVO = NewStepManager.Instance.GetNextStepVO(NewStepManager.Instance.CurStep);
            if (_curNewStepVO == null)
            {
                Close();
                return;
            }
            NewStepManager.Instance.CurStep = _curNewStepVO.key;

            ShowStep();
            // After layout, the message box is reset off-screen and tweened back to (230, 120),
            // the same target OnShowAnimationEnd uses.
            Vector3 orignal = messageGo.transform.localPosition;
            orignal.x = -Screen.width;
            messageGo.transform.localPosition = orignal;
            TweenPosition.Begin(messageGo, 0.3f, new Vector3(230f, 120f, 0f));
            Invoke("DelayBringForward", 0.3f);
        }

        /// <summary>
        /// Brings the arrow and effect back after the 0.5 s delay set in ShowStep.
        /// </summary>
        private void ShowAnimation1()
        {
            arrowSprite.SetActive(true);
            effectGo.SetActive(true);                     

        }

        /// <summary>
        /// 显示文字
        /// </summary>
        private void ShowText()
        {
            
            // Each tick shows the first curIndex characters, schedules the next tick 0.1 s later
            // and plays sound 1184. The chain stops once curIndex passes the message length.
            if (_curNewStepVO.message.Length >= curIndex)
            {
                labMessage.text = _curNewStepVO.message.Substring(0, curIndex);
                ++curIndex;
                Invoke("ShowText", 0.1f);
                Audio.AudioManager.Instance.PlaySound(SoundsManager.Instance.GetAudioVoById(1184), gameObject);
            }
            // Re-enabled on every tick after the first character, or at once for a blank message;
            // assigning the same handler again is harmless.
            if (curIndex >= 2 || curIndex > _curNewStepVO.message.Length)
            {
                gameObject.GetComponent<UIEventListener>().onClick = OnDoClick;
                btnClick.GetComponent<UIEventListener>().onClick = OnDoClick;
                // Keeps the hotspot drawn in front once clicks are re-enabled.
                NGUITools.BringForward(btnClick);
            }
            
        }

        void FixedUpdate()
        {
            // Tracks the target on every physics tick, so a moving HUD element keeps the hand over
            // it.
            if (followTarget != null)
            {
                offsetGo.transform.position = followTarget.position;
            }
            // The layer is reset on the window and all its children only when it has left the GUI
            // layer.
            if (gameObject.layer == LayerType.LayerGUI) return;
            NGUITools.SetLayer(gameObject, LayerType.LayerGUI);
            NGUITools.SetChildLayer(transform, LayerType.LayerGUI);
        }

        public override void OnClose(GameObject button)
        {
            // Clears the manager's reference to this window and calls StopAllAI(false) on the
            // current scene before the base close.
            NewStepManager.Instance.newStepWindow = null;
            SceneManager.Instance.CurrentSence.StopAllAI(false);
            base.OnClose(button);
        }
    }
}
