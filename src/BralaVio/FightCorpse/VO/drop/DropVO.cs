/*
 * A drop entry that holds its items; GetItemById returns the first item with a matching id, or
 * null.
 */
using System.Collections.Generic;

namespace BralaVio.FightCorpse.VO.drop
{
    public class DropVO
    {
        public int id;
        public int droppro;
        public float price;
        public string payid = "0";
        public string msg1;
        public string msg2;
        public string serverKey = string.Empty;
        public List<ItemVO> items = new List<ItemVO>();

        public ItemVO GetItemById(int id)
        {
            return items.Find(i => i.id == id);
        }

        public DropVO Clone()
        {
            // MemberwiseClone would share the list, so a new list is made; the ItemVOs in it stay
            // shared.
            DropVO vo = (DropVO)MemberwiseClone();
            vo.items = new List<ItemVO>(items);
            return vo;
        }
    }
}
