/*
 * Shows scrolling labels in seven rows that slide leftward across the screen. Add either merges a
 * number into a recent entry of the same sign or calls Create. Create takes a hidden label from
 * mUnused, or builds a new one, and places it in a randomly chosen row. Every frame, Update scales
 * each entry up from creation, moves it toward its target, and returns it to the pool 30 s after
 * its movementStart. OnEnable and OnValidate reduce the font fields to a single active font.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class ChatDanMu : MonoBehaviour
    {


        /// <summary>
        /// Older serialized font field. OnEnable moves its value into trueTypeFont or bitmapFont
        /// and then clears it.
        /// </summary>
        [SerializeField]
        [HideInInspector]
        private UIFont font;

        public UIFont bitmapFont;
        public Font trueTypeFont;
        public FontStyle fontStyle;

        public int fontSize = 16;
        public bool applyGradient;
        public Color gradientTop = Color.white;
        public Color gradienBottom = new Color(0.7f, 0.7f, 0.7f);
        public UILabel.Effect effect;
        public Color effectColor = Color.black;


        public AnimationCurve offsetYCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(3f, 40f));
        public AnimationCurve offsetXCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(3f, 40f));
        public AnimationCurve alphaCurve = new AnimationCurve(new Keyframe(1f, 1f), new Keyframe(3f, 0f));
        /// <summary>
        /// Update evaluates this curve against the time since the entry was created. By default it
        /// grows the label from nothing to full size over 0.25 s.
        /// </summary>
        public AnimationCurve scaleCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.25f, 1f));
        

        /// <summary>
        /// time is the creation time, and stay is added to it to give movementStart. val holds the
        /// running total for number entries and stays 0 for text, which keeps text out of merging.
        /// </summary>
        protected class Entry
        {
            public float time;
            public float stay;
            public float offset_y;
            public float offset_x;
            public float val;
            public UILabel label = null;

            public Vector3 targetPos;

            public float dir = 1f;

            public float movementStart { get { return this.time + this.stay; } }
        }


        /// <summary>
        /// mList holds the live entries sorted by movementStart. mUnused holds hidden entries whose
        /// labels Create reuses instead of building new widgets.
        /// </summary>
        private List<Entry> mList = new List<Entry>();
        private List<Entry> mUnused = new List<Entry>();

        /// <summary>
        /// Used only to name newly built labels 0, 1, 2, and so on; reused entries keep their old
        /// name.
        /// </summary>
        private int counter = 0;

        public bool isVisible { get { return mList.Count != 0; } }

        private bool mUseDynamicFont = false;
        
        private static int Comparison(Entry a, Entry b)
        {
            if (a.movementStart < b.movementStart) return -1;
            if (a.movementStart > b.movementStart) return 1;
            return 0;
        }

        /// <summary>
        /// Holds the seven row offsets 0, -35, …, -210, filled in Awake.
        /// </summary>
        List<int> mYPosList = new List<int>();

        /// <summary>
        /// The last row chosen, so that consecutive entries usually land in different rows.
        /// </summary>
        private int prevIndex = -1 ;

        /// <summary>
        /// The getter prefers the true-type font, then the bitmap font, then the older field. The
        /// setter keeps only the font it is given and clears the others; values of any other type
        /// are ignored.
        /// </summary>
        public Object ambigiousFont
        {
            get
            {
                if (this.trueTypeFont != null) return this.trueTypeFont;
                if (bitmapFont != null) return bitmapFont;
                return font;
            }
            set
            {
                if (value is Font)
                {
                    this.trueTypeFont = value as Font;
                    this.bitmapFont = null;
                    this.font = null;
                }
                else if (value is UIFont)
                {
                    this.bitmapFont = value as UIFont;
                    this.trueTypeFont = null;
                    this.font = null;
                }
            }
        }

        /// <summary>
        /// Both paths start the label at x = Screen.width / 3 in a random row and aim it at x = -2
        /// × Screen.width. On a 1200-wide screen that is 400 to -2400, a 2800-unit move that takes
        /// about 12.7 s at 220 units per second. Reused labels keep the font settings from when
        /// they were built. New labels start at scale 0.001 until Update applies scaleCurve.
        /// </summary>
        private Entry Create()
        {
            if (mUnused.Count > 0)
            {
                Entry e = mUnused[mUnused.Count - 1];
                mUnused.RemoveAt(mUnused.Count - 1);
                e.time = Time.realtimeSinceStartup;
                e.label.depth = NGUITools.CalculateNextDepth(gameObject);
                NGUITools.SetActive(e.label.gameObject, true);
                e.offset_y = mYPosList[getIndex()];
                e.offset_x = 0;
                e.label.transform.localPosition = new Vector3(Screen.width / 3, e.offset_y, 0f);
                e.targetPos = new Vector3(-1 * Screen.width - Screen.width, e.offset_y, 0f);
                mList.Add(e);
                return e;
            }
            Entry ent = new Entry();
            ent.time = Time.realtimeSinceStartup;
            ent.label = NGUITools.AddWidget<UILabel>(gameObject);
            ent.label.name = counter.ToString();
            ent.label.ambigiousFont = ambigiousFont;
            ent.label.fontSize = fontSize;
            ent.label.fontStyle = fontStyle;
            ent.label.applyGradient = applyGradient;
            ent.label.gradientTop = gradientTop;
            ent.label.gradientBottom = gradienBottom;
            ent.label.effectStyle = effect;
            ent.label.effectColor = effectColor;
            ent.label.overflowMethod = UILabel.Overflow.ResizeFreely;

            ent.offset_y = mYPosList[getIndex()];
            ent.targetPos = new Vector3(-1 * Screen.width - Screen.width,   ent.offset_y, 0f);
            ent.label.cachedTransform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
            ent.label.transform.localPosition = new Vector3(Screen.width / 3, ent.offset_y, 0f);
            mList.Add(ent);
            counter++;
            return ent;
        }

        /// <summary>
        /// Makes up to seven random picks and stops at the first one that differs from prevIndex.
        /// If all seven hit prevIndex, that row is used again anyway. Random.Range with int
        /// arguments excludes the upper bound.
        /// </summary>
        int getIndex()
        {
            int a = 0;
            for (int i = 0; i < 7; i++)
            {
                a = Random.Range(0, mYPosList.Count);
                if (a != prevIndex)
                {
                    break;
                }
            }
            prevIndex = a;
            return prevIndex;
        }
        /// <summary>
        /// The label is hidden and the entry is pooled rather than destroyed, so Create can reuse
        /// it.
        /// </summary>
        private void Delete(Entry ent)
        {
            mList.Remove(ent);
            mUnused.Add(ent);
            NGUITools.SetActive(ent.label.gameObject, false);
        }

        /// <summary>
        /// Does nothing while the component is disabled. A number of 0 is dropped. Any other number
        /// is checked from the end of mList for an entry created within the last second whose val
        /// has the same sign; if one is found, the number is added to it, so +5 then +3 shows "+8"
        /// and no new label is made. Text, and numbers with no match, get a new entry, and mList is
        /// then re-sorted by movementStart.
        /// </summary>
        public void Add(object obj, Color c, float stayDuration, float dir)
        {
            if (!enabled) return;

            float time = Time.realtimeSinceStartup;
            bool isNumber = false;

            float val = 0f;
            if (obj is float) { isNumber = true; val = (float)obj; }
            else if (obj is int) { isNumber = true; val = (int)obj; }

            if (isNumber)
            {
                if (val == 0f) return;

                for (int i = mList.Count; i > 0; )
                {
                    Entry ent = mList[--i];
                    if (ent.time + 1f < time) continue;

                    if (ent.val != 0f)
                    {
                        if (ent.val < 0f && val < 0f)
                        {
                            ent.val += val;
                            ent.label.text = Mathf.RoundToInt(ent.val).ToString() ;
                            return;
                        }
                        else if (ent.val > 0f && val > 0f)
                        {
                            ent.val += val;
                            ent.label.text = "+" + Mathf.RoundToInt(ent.val);
                            return;
                        }
                    }
                }
            }

            Entry e = Create();
            e.dir = dir;
            e.stay = stayDuration;
            e.label.color = c;
            e.val = val;

            // Numbers are rounded. Positive values get a "+" prefix, while negative values already
            // carry their minus sign from ToString.
            if (isNumber) e.label.text = (val < 0f) ? Mathf.RoundToInt(e.val).ToString() : "+" + Mathf.RoundToInt(e.val);
            else e.label.text = obj.ToString();
            mList.Sort(Comparison);
        }

        /// <summary>
        /// This must run before the first Add, because Create indexes mYPosList.
        /// </summary>
        void Awake()
        {
            for (int i = 0; i < 7; i++)
            {
                mYPosList.Add(i * -35);
            }
        }
        /// <summary>
        /// Migrates the older font field once. A dynamic font supplies trueTypeFont and its style;
        /// otherwise it becomes bitmapFont, but only if none is set yet. The field is then cleared.
        /// </summary>
        void OnEnable()
        {
            if (font != null)
            {
                if (font.isDynamic)
                {
                    trueTypeFont = font.dynamicFont;
                    fontStyle = font.dynamicFontStyle;
                    mUseDynamicFont = true;
                }
                else if (bitmapFont == null)
                {
                    bitmapFont = font;
                    mUseDynamicFont = false;
                }
                font = null;
            }
        }

        /// <summary>
        /// A true-type font wins if there is no bitmap font or the component is not currently in
        /// dynamic mode. A dynamic UIFont is replaced by its underlying font, style and default
        /// size. A static UIFont stays as the bitmap font.
        /// </summary>
        void OnValidate()
        {
            Font ttf = trueTypeFont;
            UIFont fnt = bitmapFont;
            bitmapFont = null;
            trueTypeFont = null;

            if (ttf != null && (fnt == null || !mUseDynamicFont))
            {
                bitmapFont = null;
                trueTypeFont = ttf;
                mUseDynamicFont = true;
            }
            else if (fnt != null)
            {
                if (fnt.isDynamic)
                {
                    trueTypeFont = fnt.dynamicFont;
                    fontStyle = fnt.dynamicFontStyle;
                    fontSize = fnt.defaultSize;
                    mUseDynamicFont = true;
                }
                else
                {
                    bitmapFont = fnt;
                    mUseDynamicFont = false;
                }
            }
            else
            {
                trueTypeFont = ttf;
                mUseDynamicFont = true;
            }
        }

        /// <summary>
        /// Hides every label. Entries whose label no longer exists are removed; iterating backwards
        /// keeps RemoveAt from skipping any. Update enables the surviving labels again.
        /// </summary>
        void OnDisable()
        {
            for (int i = mList.Count; i > 0; )
            {
                Entry ent = mList[--i];
                if (ent.label != null)
                {
                    ent.label.enabled = false;
                }
                else
                {
                    mList.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// The first loop scales each entry by its age and deletes entries more than 30 s past
        /// movementStart, iterating backwards so Delete does not shift unvisited items. The second
        /// loop moves every remaining entry right away, so stay only affects sort order and expiry,
        /// not when movement starts.
        /// </summary>
        void Update()
        {
            float time = RealTime.time;
            for (int i = mList.Count; i > 0; )
            {
                Entry ent = mList[--i];
                float scale = scaleCurve.Evaluate(time - ent.time);
                if (scale < 0.001f) scale = 0.001f;
                ent.label.cachedTransform.localScale = new Vector3(scale, scale, scale);

                if (time > ent.movementStart + 30f)
                {
                    Delete(ent);
                }
                else
                {
                    ent.label.enabled = true;
                }
            }

            for (int i = mList.Count; i > 0; )
            {
                Entry ent = mList[--i];
                // MoveTowards advances 220 units per second and never overshoots, so a label that
                // reaches targetPos stays there until it expires.
                ent.label.cachedTransform.localPosition = Vector3.MoveTowards(ent.label.cachedTransform.localPosition, ent.targetPos, 220 * Time.deltaTime);
            }
        }
    }
}
