using UnityEngine;
using UGUI.Tween;

using BrateLix.HUD.Data;
using UnityEngine.UI;
using BrateLix.Stage;
using BrateLix.Data;

namespace BrateLix.HUD.Windows
{
    /// <summary>
    /// Handlers receive a full Character, named Owner in the signature.
    /// </summary>
    public delegate void OnDoConllectDelegateEvent(BrateLix.Scene.Characters.Character Owner);
}
