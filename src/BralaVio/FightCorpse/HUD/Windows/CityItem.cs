using System;
using UnityEngine;
using BrateLix.Scene.VO.map;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class CityItem : MonoBehaviour
    {
        public OpenFuBenDelegateEvent OnOpenFuBen;

        public void SetData(CityVO cityVO)
        {
            throw new NotImplementedException("home scene");
        }

        public FuBenListItem GetlLastOpen()
        {
            throw new NotImplementedException("home scene");
        }
    }
}
