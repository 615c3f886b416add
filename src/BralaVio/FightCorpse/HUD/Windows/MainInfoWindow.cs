/*
 * Top info bar: sets label text by index, brings itself in front of other windows, and slides its
 * child tweens in or out.
 */
using BrateLix.HUD.Windows;
using UnityEngine;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class MainInfoWindow : BaseWindow
    {
        public UILabel[] labValues;

        public void SetValue(int index, string value)
        {
            // index must lie within labValues.
            labValues[index].text = value;
        }

        public void SetWindowInfo(BaseWindow window)
        {
            // Moves this bar in front whatever window is passed.
            NGUITools.BringForward(gameObject);
        }

        public void HaltPosition(bool isPlay)
        {
            // With isPlay true every child tween plays forward; with false every one reverses.
            foreach (TweenPosition tween in GetComponentsInChildren<TweenPosition>())
            {
                if (isPlay)
                {
                    tween.PlayForward();
                }
                else
                {
                    tween.PlayReverse();
                }
            }
        }
    }
}
