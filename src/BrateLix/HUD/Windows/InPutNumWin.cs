/**选择数量*/
using System;
using UnityEngine;
using BralaVio.FightCorpse.VO.Equip;
using BralaVio.FightCorpse.Common;

namespace BrateLix.HUD.Windows
{
	/// <summary>
	/// Modal window asking for an amount between 1 and the item's stock; the amount goes to
	/// OnSelNumDelegateEvent when OK is pressed.
	/// </summary>
	public class InPutNumWin : BaseWindow
	{
		public SelNumDelegateEvent OnSelNumDelegateEvent;
		
		public UILabel Messsage;
		public GameObject OKBtn;
		public GameObject CancleBtn;

		private AlertMessageType _type;

        EquipVO equipVO;

        public InPutNumWin()
        {
            isModle = true;
        }

		public override void Initialize()
		{
           
			transform.FindChild("Anchor/CancleBtn/Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_88");
            transform.FindChild("Anchor/labMessage").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_89");
            transform.FindChild("Anchor/OkBtn/Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_90");
            // Cancel closes through OnClose; OK runs the checks in OnOK.
            CancleBtn.gameObject.AddComponent<UIEventListener>().onClick = OnClose;
            OKBtn.gameObject.AddComponent<UIEventListener>().onClick = OnOK;
		}

        public UIInput txtNum;
        public UILabel labLimit;
        /// <summary>
        /// Must run before OK is pressed, since OnOK reads equipVO.num. The input resets to 1, and
        /// a stock of 12 shows the limit "1-12".
        /// </summary>
        public void ShowData(EquipVO item)
        {
            equipVO = item;
            txtNum.value = "1";
            labLimit.text = "1-" + equipVO.num;
        }

        public void OnOK(GameObject button)
        {
            int num;
            // Blank, non-numeric or below-1 text is rejected with a tip and the window stays open.
            if (!int.TryParse(txtNum.value.Trim(), out num) || num < 1)
            {
                AlertMessageTip(LanguageManager.Instance.GetValueByKey("ILLGAL_INPUT"));
                return;
            }
            // Above the stock; the "#" in the message is replaced with the stock.
            if (num > equipVO.num)
            {
                string temp=LanguageManager.Instance.GetValueByKey("SALE_MAX_NUM");
                temp=temp.Replace("#",equipVO.num.ToString());
                AlertMessageTip(temp);
                return;
            }
            // With valid input, e.g. 5 of 12, the listener gets 5 before the window closes; with
            // no listener the window just closes.
            if (OnSelNumDelegateEvent != null)
            {
                OnSelNumDelegateEvent(num);
            }
            this.Close();
        }
	
	}
}
