/*
 * Plays the opening story as typed lines over two background panels. OnStart splits OPEN_TALKING1
 * on '|' and types its lines into Bg1's two labels; OPEN_TALKING2's lines then go into Bg2's four
 * labels. _state chooses both the target label and the next line. WaitText appends one character
 * every 0.1 s after a 0.5 s pause and then advances. A click on the screen completes the current
 * line at once and advances the same way. A state past 6 calls Finish, and either skip button
 * calls it straight away.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrateLix.HUD.Windows;
using UnityEngine;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.VO;
using BralaVio.FightCorpse.Scene;
using BrateLix.Scene;
using BralaVio.FightCorpse.Audio;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class OpenGameWindow : BaseWindow
    {
        /// <summary>
        /// Position in _texts of the next character to append.
        /// </summary>
        [SerializeField]
        private int _index;

        public GameObject Bg1;
        public GameObject Bg2;
        public GameObject btnSkip1;
        public GameObject btnSkip2;
        public TweenPosition Bg1TweenPosition;

        private TweenPosition _bg1Tween;
        private TweenPosition _bg2Tween;

        public UILabel Bg1Text1;
        public UILabel Bg1Text2;
        public UILabel Bg2Text1;
        public UILabel Bg2Text2;
        public UILabel Bg2Text3;
        public UILabel Bg2Text4;

        /// <summary>
        /// Lines of the current talk key: OPEN_TALKING1, then OPEN_TALKING2 from state 3 on.
        /// </summary>
        private string[] _textStrings;

        /// <summary>
        /// Characters of the line being typed.
        /// </summary>
        private char[] _texts;

        public GameObject[] items;

        /// <summary>
        /// -1 until OnStart. States 1–2 write Bg1's labels, 3–6 write Bg2's labels, and any higher
        /// state finishes.
        /// </summary>
        private int _state = -1;

        /// <summary>
        /// All six labels are cleared because WaitText appends to them. The whole window also
        /// receives a click listener so that a tap anywhere completes the line.
        /// </summary>
        public override void OnAwake()
        {
            base.OnAwake();
            SceneManager.Instance.CurrentSence.StopAllAI(false);

            Bg1.SetActive(false);
            Bg2.SetActive(false);

            _bg1Tween = Bg1.GetComponent<TweenPosition>();
            _bg2Tween = Bg2.GetComponent<TweenPosition>();

            Bg1Text1.text = string.Empty;
            Bg1Text2.text = string.Empty;
            Bg2Text1.text = string.Empty;
            Bg2Text2.text = string.Empty;
            Bg2Text3.text = string.Empty;
            Bg2Text4.text = string.Empty;

            btnSkip1.AddComponent<UIEventListener>().onClick = OnSkip;
            btnSkip2.AddComponent<UIEventListener>().onClick = OnSkip;
            gameObject.AddComponent<UIEventListener>().onClick = OnClickScreen;
        }

        private void OnClickScreen(GameObject btn)
        {
            // Marks the line as fully typed before its full text is written below.
            _index = _texts.Length;
            var result = string.Empty;
            // Stops the running typing coroutine before the next line starts.
            StopAllCoroutines();
            // Rebuilds the whole line from its characters.
            for (var i = 0; i < _texts.Length; i++)
            {
                result = result + _texts[i];
            }
            // Writes the complete line into the label of the current state; states outside 1–6 end
            // the opening.
            switch (_state)
            {
                case 1:
                    Bg1Text1.text = result;
                    break;
                case 2:
                    Bg1Text2.text = result;
                    break;
                case 3:
                    Bg2Text1.text = result;
                    break;
                case 4:
                    Bg2Text2.text = result;
                    break;
                case 5:
                    Bg2Text3.text = result;
                    break;
                case 6:
                    Bg2Text4.text = result;
                    break;
                default:
                    Finish();
                    break;
            }

            // Same advance as at the end of WaitText. State 1 moves to Bg1's second line, and
            // state 2 loads OPEN_TALKING2 and switches panels. From state 3 on, the line index is
            // _state - 2; with four lines, state 6 gives 4 ≥ 4 and only bumps the state to 7.
            switch (_state)
            {
                case 1:
                    _state = 2;
                    _texts = _textStrings[1].ToArray();
                    Bg1TweenPosition.PlayForward();
                    break;
                case 2:
                    _state = 3;
                    _textStrings = LanguageManager.Instance.GetValueByKey("OPEN_TALKING2").Split('|');
                    if (_textStrings == null || !_textStrings.Any()) return;
                    Bg1.SetActive(false);
                    Bg2.SetActive(true);
                    _bg2Tween.PlayForward();
                    _texts = _textStrings[0].ToArray();
                    break;
                default:
                    if (_state - 2 >= _textStrings.Length)
                    {
                        _state += 1;
                    }
                    else
                    {
                        _texts = _textStrings[_state - 2].ToArray();
                        _state += 1;
                    }
                    break;
            }
            // Types the next line from its first character.
            _index = 0;
            StartCoroutine(WaitText());
        }

        private void OnSkip(GameObject btn)
        {
            StopCoroutine(WaitText());

            Finish();
        }

        public override void OnStart()
        {
            base.OnStart();
            _textStrings = LanguageManager.Instance.GetValueByKey("OPEN_TALKING1").Split('|');
            if (_textStrings == null || !_textStrings.Any()) return;
            _index = 0;
            _state = 1;
            _texts = _textStrings[0].ToArray();
            Bg1.SetActive(true);
            _bg1Tween.PlayForward();
            StartCoroutine(WaitText());
        }

        private System.Collections.IEnumerator WaitText()
        {
            // Pause before each line starts typing.
            yield return new WaitForSeconds(0.5f);
            while (_index < _texts.Length)
            {
                AudioManager.Instance.PlaySound(SoundsManager.Instance.GetAudioVoById(1184), gameObject);

                // The state picks which label receives the next character.
                switch (_state)
                {
                    case 1:
                        Bg1Text1.text = Bg1Text1.text + _texts[_index++];
                        break;
                    case 2:
                        Bg1Text2.text = Bg1Text2.text + _texts[_index++];
                        break;
                    case 3:
                        Bg2Text1.text = Bg2Text1.text + _texts[_index++];
                        break;
                    case 4:
                        Bg2Text2.text = Bg2Text2.text + _texts[_index++];
                        break;
                    case 5:
                        Bg2Text3.text = Bg2Text3.text + _texts[_index++];
                        break;
                    case 6:
                        Bg2Text4.text = Bg2Text4.text + _texts[_index++];
                        break;
                    default:
                        Finish();
                        yield break;

                }
                yield return new WaitForSeconds(0.1f);
            }
            
            // At state 3, line _state - 2 = 1 of OPEN_TALKING2 is loaded for Bg2Text2, and the
            // state moves to 4.
            switch (_state)
            {
                case 1:
                    _state = 2;
                    _texts = _textStrings[1].ToArray();
                    Bg1TweenPosition.PlayForward();
                    break;
                case 2:
                    _state = 3;
                    _textStrings = LanguageManager.Instance.GetValueByKey("OPEN_TALKING2").Split('|');
                    if (_textStrings == null || !_textStrings.Any()) yield break;
                    Bg1.SetActive(false);
                    Bg2.SetActive(true);
                    _bg2Tween.PlayForward();
                    _texts = _textStrings[0].ToArray();
                    break;
                default:
                    if (_state - 2 >= _textStrings.Length)
                    {
                        _state += 1;
                    }
                    else
                    {
                        _texts = _textStrings[_state - 2].ToArray();
                        _state += 1;
                    }
                    break;
            }
            _index = 0;
            // Each finished line starts a fresh coroutine for the next one.
            StartCoroutine(WaitText());
        }

        private void ShowText()
        {
            
        }

        /// <summary>
        /// Stops sound on this object, calls SaveOpenGame, shows the world map on the current
        /// scene, which must be a HomeScene, and closes.
        /// </summary>
        private void Finish()
        {
            AudioManager.Instance.StopSound(gameObject);

            GamePrefsManager.Instance.SaveOpenGame();
            ((HomeScene)SceneManager.Instance.CurrentSence).OnShowWorldMap();
            Close(true);
        }

        /// <summary>
        /// Starts a timed chain: items[0] slides in, items[1] and items[3] follow 0.5 s later,
        /// items[2] 0.5 s after that, and ShowItem4 starts the bobbing 0.1 s after that. items
        /// needs at least four entries.
        /// </summary>
        private void ShowItem1()
        {
            items[0].SetActive(true);
            TweenPosition tween = TweenPosition.Begin(items[0], 0.5f, new Vector3(-64f, 105, 0f));
            tween.style = UITweener.Style.Once;
            Invoke("ShowItem2", 0.5f);
        }

        private void ShowItem2()
        {
            items[1].SetActive(true);
            items[3].SetActive(true);
            TweenPosition tween = TweenPosition.Begin(items[1], 0.5f, new Vector3(-282f, 33, 0f));
            tween.style = UITweener.Style.Once;
            tween = TweenPosition.Begin(items[3], 0.5f, new Vector3(299f, 84, 0f));
            tween.style = UITweener.Style.Once;
            Invoke("ShowItem3", 0.5f);

            // Reuses the TweenPosition that TweenPosition.Begin left on items[0], turning it into
            // a 1 s PingPong between y 110 and 100.
            tween = items[0].GetComponent<TweenPosition>();
            tween.duration = 1f;
            tween.from = new Vector3(-64f, 110, 0f);
            tween.to = new Vector3(-64f, 100, 0f);
            tween.style = UITweener.Style.PingPong;
            tween.enabled = true;
        }

        private void ShowItem3()
        {
            items[2].SetActive(true);
            TweenPosition tween = TweenPosition.Begin(items[2], 0.5f, new Vector3(-282f, 186, 0f));
            tween.style = UITweener.Style.Once;


            Invoke("ShowItem4", 0.1f);
        }

        /// <summary>
        /// GetComponent finds the TweenPosition that Begin put on each item; all four are set to 1
        /// s PingPong moves between the given points.
        /// </summary>
        private void ShowItem4()
        {
            TweenPosition tween = items[0].GetComponent<TweenPosition>();
            tween.duration = 1f;
            tween.from = new Vector3(-64f, 110, 0f);
            tween.to = new Vector3(-64f, 100, 0f);
            tween.style = UITweener.Style.PingPong;
            tween.enabled = true;
            tween = items[1].GetComponent<TweenPosition>();
            tween.duration = 1f;
            tween.from = new Vector3(-285, 40, 0f);
            tween.to = new Vector3(-280f, 30f, 0f);
            tween.style = UITweener.Style.PingPong;
            tween.enabled = true;
            tween = items[2].GetComponent<TweenPosition>();
            tween.duration = 1f;
            tween.from = new Vector3(-282f, 190, 0f);
            tween.to = new Vector3(-282f, 182f, 0f);
            tween.style = UITweener.Style.PingPong;
            tween.enabled = true;
            tween = items[3].GetComponent<TweenPosition>();
            tween.duration = 1f;
            tween.from = new Vector3(302, 95f, 0f);
            tween.to = new Vector3(295f, 80f, 0f);
            tween.style = UITweener.Style.PingPong;
            tween.enabled = true;
        }
    }
}
