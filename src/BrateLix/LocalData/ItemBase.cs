/*
 * Stores an item's attributes in a dictionary keyed by string. The Type, Name, Price, Memo and
 * TextureName properties read and write it through SetProperty and GetProperty, and other keys can
 * be set directly. A key that was never set reads as null. The typed getters cast to string, so a
 * value of another type stored under one of those keys throws InvalidCastException when read.
 */
using System.Collections.Generic;
using System;

namespace BrateLix.LocalData
{
    public class ItemBase
    {
        protected Dictionary<string, object> data;
        public ItemBase()
        {
            data = new Dictionary<string, object>();            
        }

        public string Type
        {
            get { return (string)GetProperty("Type"); }
            set { SetProperty("Type",value); }
        }
        
        public string Name
        {
            get { return (string)GetProperty("Name"); }
            set { SetProperty("Name", value); }
        }

        public string Price
        {
            get { return (string)GetProperty("Price"); }
            set { SetProperty("Price", value); }
        }
        public string Memo
        {
            get { return (string)GetProperty("Memo"); }
            set { SetProperty("Memo", value); }
        }

        public string TextureName
        {
            get { return (string)GetProperty("TextureName"); }
            set { SetProperty("TextureName", value); }
        }

        /// <summary>
        /// Adds the key or overwrites its value, so setting a key twice keeps only the last value.
        /// </summary>
        public void SetProperty(string key,object value)
        {
            if(data.ContainsKey(key))
            {
                data[key] = value;
            }
            else
            {
                data.Add(key, value);
            }
        }

        /// <summary>
        /// Returns null for a key that was never set, not an exception.
        /// </summary>
        public object GetProperty(string key)
        {
            if (data.ContainsKey(key))
            {
                return data[key];
            }
            return null;
        }
    }
}
