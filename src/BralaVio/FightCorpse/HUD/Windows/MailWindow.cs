/*
 * Builds the list on start and rebuilds it whenever a detail window opened from it closes, so a
 * mail claimed there drops out. Each row carries a MailVO copied from its database row.
 */
using LitJson;
using UnityEngine;
using BrateLix.HUD.Windows;
using BrateLix.Local;
using BrateLix.Local.DB;
using BrateLix.Scene.Mail;

namespace BralaVio.FightCorpse.HUD.Windows
{
    /// <summary>
    /// The player's unclaimed mails from the local server's mail table; a row opens MailDetailWindow.
    /// </summary>
    public class MailWindow : BaseWindow
    {
        public UITable content;

        public override void OnStart()
        {
            base.OnStart();
            ShowList();
        }

        private void ShowList()
        {
            // Old rows are destroyed first so a rebuild does not duplicate them; Destroy takes
            // effect at the end of the frame.
            foreach (Transform row in content.transform)
            {
                Destroy(row.gameObject);
            }
            JsonData cond = new JsonData();
            cond["status"] = 0;
            MData mails = new BaseModle().M("mail").where(cond);
            for (int i = 0; i < mails.Count; i++)
            {
                // A new vo for each row, so every click lambda captures its own mail.
                MailVO vo = new MailVO();
                // The id is parsed from its text, so a non-numeric id throws.
                vo.id = int.Parse(mails[i]["id"].ToString());
                vo.award = mails[i]["award"].ToString();
                vo.content = mails[i]["content"].ToString();
                GameObject item = InstantiateHUDObject("MailItem");
                item.transform.parent = content.transform;
                item.transform.localScale = Vector3.one;
                item.transform.FindChild("labTitle").GetComponent<UILabel>().text = mails[i]["title"].ToString();
                UIEventListener.Get(item).onClick = go => ShowDetail(vo);
            }
            content.repositionNow = true;
        }

        private void ShowDetail(MailVO vo)
        {
            MailDetailWindow detail = ShowWindow("MailDetailWindow").GetComponent<MailDetailWindow>();
            detail.OnShowMailDetail(vo);
            // The list rebuilds after the detail window closes; a subscription is added on every
            // open.
            detail.OnCloseEvent += ShowList;
        }
    }
}
