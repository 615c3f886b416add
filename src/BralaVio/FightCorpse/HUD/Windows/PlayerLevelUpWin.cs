/*
 * Level-up popup that shows the old level, the new level and a message.
 */
using BrateLix.HUD.Windows;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class PlayerLevelUpWin : BaseWindow
    {
        public UILabel labOldLevel;
        public UILabel labNewLevel;
        public UILabel labMessage;

        /// <summary>
        /// Only sets the labels; the caller opens and closes the window.
        /// </summary>
        public void ShowData(int oldLevel, int newLevel, string message)
        {
            labOldLevel.text = oldLevel.ToString();
            labNewLevel.text = newLevel.ToString();
            labMessage.text = message;
        }
    }
}
