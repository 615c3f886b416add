using UnityEngine;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class EnhancelScrollView : MonoBehaviour
    {
        public void OnPlayTweenPosition(bool isPlay)
        {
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
