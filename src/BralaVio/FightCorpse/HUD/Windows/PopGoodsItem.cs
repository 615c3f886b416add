/*
 * Icon that flies from its parent's origin to a target position, hands its value change to a
 * ValueItem on arrival and destroys itself. SetData must be called before Start runs, because
 * Start reads the target position and the ValueItem. The move takes 0.5 s, the value effect fires
 * at 0.5 s and the object is destroyed at 1.0 s.
 */
using UnityEngine;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class PopGoodsItem : MonoBehaviour
    {     
        public UISprite icon;

        private Vector3 targetPos;
        private ValueItem valueItem;
        /// <summary>
        /// Accumulates every value passed to SetData, while changeValue keeps only the last one.
        /// </summary>
        public int curValue = 0;
        private int changeValue = 0;
        private float movetime = 0.5f;
        public void SetData(Vector3 pos, int type,ValueItem item, int value)
        {
            valueItem = item;
            changeValue = value;
            curValue += changeValue;            
            targetPos = pos;            
            // Type 1 and type 6 each get their own sprite and size; any other type keeps the
            // prefab's sprite.
            if (type == 1)
            {
                icon.spriteName = "xiaocoin";  
                icon.width = 34;
                icon.height = 34;
            }
            else if (type == 6)
            {
                icon.spriteName = "lbox01";
                icon.width = 49;
                icon.height = 37;             
            }

        }
        void Start()
        {
            transform.localPosition = Vector3.zero;
            MoveToTargetPos();
            Invoke("DoDestory", movetime + 0.5f);
            if (valueItem != null)
            {
                Invoke("ValueItemEffect",movetime);
            }
        }
        private void ValueItemEffect()
        {
            if (valueItem != null)
            {
                valueItem.ValueChangeEffct(changeValue);
            }
        }
        private void MoveToTargetPos()
        {
            iTween.MoveTo(gameObject, iTween.Hash("position", targetPos, "time", movetime,"easetype", iTween.EaseType.linear));
        }
        private void DoDestory()
        {
            // Cancels pending calls so none runs after the object is destroyed.
            CancelInvoke("DoDestory");
            CancelInvoke("ValueItemEffect");
            UnityEngine.Object.Destroy(gameObject);
        }
    }
}
