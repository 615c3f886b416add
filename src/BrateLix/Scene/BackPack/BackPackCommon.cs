namespace BrateLix.Scene.BackPack
{
    // 更新物品数量
    public delegate void OnGoodsInfoUpdateDelegate(int id);
    // 是否装备或取消装备
    public delegate void OnEquipGoodsDelegate(int id, bool isEquip);
    // 刷新装备界面中所有物品
    public delegate void OnRefreshGoodsList();
}
