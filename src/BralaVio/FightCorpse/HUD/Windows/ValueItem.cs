using System;
using UnityEngine;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class ValueItem : MonoBehaviour
    {
        public void ValueChangeEffct(int value)
        {
            throw new NotImplementedException("equipment and HUD");
        }
    }
}
