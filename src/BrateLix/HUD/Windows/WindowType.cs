/*
 * Component that only carries a public reference to a BaseWindow.
 */
using UnityEngine;

namespace BrateLix.HUD.Windows
{
    public class WindowType : MonoBehaviour
    {
        public BaseWindow windowType;
    }
}
