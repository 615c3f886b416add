using System;
using UnityEngine;

namespace BralaVio.FightCorpse.Scene.Skill
{
    public class ItemPool
    {
        private static readonly ItemPool _instance = new ItemPool();

        public static ItemPool Instance
        {
            get
            {
                return _instance;
            }
        }

        public GameObject Search(string key)
        {
            throw new NotImplementedException("tutorial and fight");
        }
    }
}
