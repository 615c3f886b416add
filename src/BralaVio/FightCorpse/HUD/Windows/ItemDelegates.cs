/*
 * Declares callback signatures, each returning void, that let code pass equipment items, maps,
 * cities, roles, servers and skill buttons on to whoever subscribes. The file holds no state and
 * sets no order of calls; it only fixes what each handler receives.
 */
using BralaVio.FightCorpse.VO.Equip;
using BrateLix.Scene.VO.map;
using BrateLix.Scene.VO;
using BrateLix.Scene.VO.BackPack;
using UnityEngine;
using BrateLix.Scene.Common;


namespace BralaVio.FightCorpse.HUD.Windows
{
    public delegate void SelFuBenModelDelegateEvent(int model);
    /// <summary>
    /// isSel travels with the item, so one handler covers both selecting and deselecting the same
    /// EquipVO.
    /// </summary>
    public delegate void ItemSelectDelegateEvent(EquipVO item, bool isSel);
    public delegate void ItemDelegateEvent(EquipVO item);
    public delegate void UpdateItemDelegateEvent(GameObject obj, EquipVO item);
    public delegate void BeginCreateRoleDelegateEvent();
    public delegate void CreateRoleDelegateEvent(BaseRoleVo roleInfo);
    public delegate void ClickFuBenListItemDelegateEvent(MapVO mapVO);
    public delegate void UpdateEquipInfoEvent(GoodsBasic goodsBasic);
    public delegate void OpenFuBenDelegateEvent(CityVO cityVO, MapVO mapVO);
    public delegate void DoAttackActionDelegateEvent(SkillButton btn);
    public delegate void OnServerSelDelegate(ServerInfoVo server);
    public delegate void StarFuBenDelegateEvent(int mapId,int step);
    public delegate void CheckNoticeEvent();
    public delegate void DropBoxWindowCloseCallback();

}
