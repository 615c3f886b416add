using UnityEngine;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class FuBenListItem : MonoBehaviour
    {
    }
}
