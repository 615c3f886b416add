/*
 * Dungeon picker for one city: lists its maps, shows the energy cost of the chosen difficulty and
 * enters the chosen map. Picking a map keeps the difficulty stored in SceneManager.CurFubenLevel,
 * the model buttons change that value, and Enter sends the city and map ids.
 */
using UnityEngine;
using BrateLix.HUD.Windows;
using BrateLix.Scene;
using BrateLix.Scene.Map;
using BrateLix.Scene.VO.map;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class FuBenWindow : BaseWindow
    {
        public UITable mapContent;
        public UILabel labName;
        public UILabel labEnergy;
        public GameObject[] btnModels;
        public GameObject btnEnter;

        private int cityId;
        private MapVO curMapVO;

        public override void OnAwake()
        {
            base.OnAwake();
            for (int i = 0; i < btnModels.Length; i++)
            {
                // Copied into a local so each lambda keeps its own value; capturing i would give
                // every button the final value. Button 0 selects difficulty 1.
                int model = i + 1;
                UIEventListener.Get(btnModels[i]).onClick = go => SelModel(model);
            }
            UIEventListener.Get(btnEnter).onClick = OnEnter;
        }

        public void SetData(int cityId)
        {
            this.cityId = cityId;
            foreach (MapVO map in MapManager.Instance.GetCityVOById(cityId).maps)
            {
                FuBenListItem item = InstantiateHUDObject("FuBenListItem").GetComponent<FuBenListItem>();
                item.transform.parent = mapContent.transform;
                item.transform.localScale = Vector3.one;
                item.SetData(map);
                item.OnClickItem = ClickFuBenListItem;
            }
            mapContent.repositionNow = true;
        }

        public void ClickFuBenListItem(MapVO mapVO)
        {
            curMapVO = mapVO;
            labName.text = mapVO.name;
            // Reapplies the stored difficulty to the new map, so its energy label is filled.
            SelModel(SceneManager.Instance.CurFubenLevel);
        }

        private void SelModel(int model)
        {
            SceneManager.Instance.CurFubenLevel = model;
            // Needs a chosen map in curMapVO and a model from 1 to 3, which picks energy1 to
            // energy3: model 2 shows energy2.
            int[] energy = { curMapVO.energy1, curMapVO.energy2, curMapVO.energy3 };
            labEnergy.text = energy[model - 1].ToString();
        }

        private void OnEnter(GameObject btn)
        {
            // Sends the ids of the city and map chosen earlier.
            SceneManager.Instance.RequestEnterScence(cityId, curMapVO.id);
        }
    }
}
