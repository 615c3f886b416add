using UnityEngine;
using BrateLix.HUD;
using BralaVio.FightCorpse.HUD.Windows;
using BralaVio.FightCorpse.Common;

namespace BralaVio.FightCorpse.HUD
{
    /// <summary>
    /// 新的滚动列表的方式，暂时只用在好友列表
    /// </summary>
    public class ListView : MonoBehaviour
    {
        public GameObject anchor;
        public GameObject listCamera;
        public Transform itemContent;

        public int Columns
        {
            set
            {
                itemContent.GetComponent<UITable>().columns = value;
            }
            get
            {
                return itemContent.GetComponent<UITable>().columns;
            }
        }
        void Awake()
        {
            //竞技场
            transform.FindChild("Offset/ArenaFreshItem/btnViewInfo/Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_190");
            transform.FindChild("Offset/ArenaFreshItem/btnViewInfo/labDisabel").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_191");

            //好友item
            transform.FindChild("Offset/FriendItem/buttons/btnViewInfo/labSel").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_192");
            transform.FindChild("Offset/FriendItem/buttons/btnGive/labSel").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_193");
            transform.FindChild("Offset/FriendItem/buttons/btnAdd/labSel").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_194");
            transform.FindChild("Offset/FriendItem/buttons/btnChallegen/labSel").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_195");
            //竞技场item
            transform.FindChild("Offset/ArenaItem/labName").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_196");
            transform.FindChild("Offset/ArenaItem/buttons/btnViewInfo/labTianZhan").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_197");
            transform.FindChild("Offset/ArenaItem/buttons/btnViewInfo/labFuChou").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_198");
            //装备item
            transform.FindChild("Offset/PlayerMsg/clothes/Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_199");
            transform.FindChild("Offset/PlayerMsg/gun1/Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_200");
            transform.FindChild("Offset/PlayerMsg/fashion/Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_201");
            transform.FindChild("Offset/PlayerMsg/hat/Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_202");
            transform.FindChild("Offset/PlayerMsg/btnInfo/Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_203");
            transform.FindChild("Offset/PlayerMsg/shoes/Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_204");
            transform.FindChild("Offset/PlayerMsg/pants/Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_205");

            //充值item
            transform.FindChild("Offset/CashShopItem/recommand/Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_206");
            transform.FindChild("Offset/CashShopItem/labCash").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_207");
            transform.FindChild("Offset/CashShopItem/labPrice").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_208");
            //副本列表item
            transform.FindChild("Offset/FubenListItem/labNew").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_209");
            transform.FindChild("Offset/FubenListItem/labPass").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_210");
            transform.FindChild("Offset/FubenListItem/labLock").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_211");
            transform.FindChild("Offset/FubenListItem/lock/labmsg").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_212");
            //背包
            transform.FindChild("Offset/BagInfo/btnSort/Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_213");
            transform.FindChild("Offset/BagInfo/btnSort/Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_214");
            transform.FindChild("Offset/BagInfo/btnDsty/Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_215");
            transform.FindChild("Offset/BagInfo/btnSell/Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_216");
            //副本
            transform.FindChild("Offset/FuBenItem/labMp").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_217");
            //限时商城
            transform.FindChild("Offset/XianShiShopItem/btnBuy/labSel").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_218");
            //任务
            transform.FindChild("Offset/TaskItem/labName").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_219");
            transform.FindChild("Offset/TaskItem/buttons/btnViewInfo/labText").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_220");
            //商城
            transform.FindChild("Offset/ShopItem/btnBuy/labSel").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_221");
            //邮件
            transform.FindChild("Offset/MailItem/labTitle").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_222");
            //挑战任务item
            transform.FindChild("Offset/ChallengeTaskItem/btnAward/Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_223");
        }

        // Use this for initialization
        void Start()
        {
            listCamera.GetComponent<UIViewport>().sourceCamera = HUDManager.mHUDCamera;
        }

        public void SetContentOffSet(int x, int y)
        {
            itemContent.position = new Vector3(x, y, 0);
        }

        public void SetRect(Transform bg, Transform topLeft, Transform bottomRight)
        {
            listCamera.GetComponent<UIViewport>().topLeft = topLeft;
            listCamera.GetComponent<UIViewport>().bottomRight = bottomRight;

        }

        public void AddItem(GameObject item)
        {
            item.transform.parent = itemContent.transform;
            item.GetComponent<UIDragCamera>().draggableCamera = listCamera.GetComponent<UIDraggableCamera>();
        }

    }
}
