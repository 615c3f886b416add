/*
 * Adds a change to a running value, shows the new total on a label and pops the item's scale back
 * from 1.3.
 */
using UnityEngine;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class ValueItem : MonoBehaviour
    {
        public UILabel labValue;
        public int value;

        /// <summary>
        /// The argument is a change, not the new total: starting at 0, calls with 5 then -2 show 3.
        /// </summary>
        public void ValueChangeEffct(int value)
        {
            this.value += value;
            labValue.text = this.value.ToString();
            transform.localScale = Vector3.one * 1.3f;
            TweenScale.Begin(gameObject, 0.2f, Vector3.one);
        }
    }
}
