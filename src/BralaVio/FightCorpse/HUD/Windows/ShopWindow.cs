/*
 * Shop window holding a start index for callers to set.
 */
using BrateLix.HUD.Windows;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class ShopWindow : BaseWindow
    {
        public int startIndex;
    }
}
