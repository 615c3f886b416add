using System;
using UnityEngine;
using BrateLix.Scene.DialyCheck;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class DialyCheckItem : MonoBehaviour
    {
        public DialyCheckVO dialyCheckVO;

        public void SetData(DialyCheckVO vo)
        {
            throw new NotImplementedException("home scene");
        }

        public void SetCheked()
        {
            throw new NotImplementedException("home scene");
        }
    }
}
