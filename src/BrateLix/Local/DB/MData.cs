/*
 * A JsonData subclass that acts as one stored table, with a name, a file path and either rows
 * (array) or fields (object). Load fills it from the file and Save writes the whole table back.
 * where and order return new MData objects with no path, so saving a query result writes nothing.
 */
using System.Collections.Generic;
using System.IO;
using LitJson;

namespace BrateLix.Local.DB
{
    public class MData : JsonData
    {
        public string name;
        public string path;

        public MData()
        {
            // Starts as an array; M switches single-object tables to Object before calling Load.
            SetJsonType(JsonType.Array);
        }

        public bool IsNull
        {
            // For an object this counts keys, so an object with no fields also counts as empty.
            get { return Count == 0; }
        }

        public void AddData(JsonData row, bool isNew = true)
        {
            Add(row);
        }

        public void Save()
        {
            if (path != null)
            {
                File.WriteAllText(path, Json(this));
            }
        }

        public static string Json(JsonData data)
        {
            JsonWriter writer = new JsonWriter();
            data.ToJson(writer);
            return writer.ToString();
        }

        public void Load()
        {
            if (!File.Exists(path))
            {
                return;
            }
            // Object files have each field copied in; array files have each row appended to any
            // rows already held, so calling Load twice doubles the rows.
            JsonData data = JsonMapper.ToObject(File.ReadAllText(path));
            if (data.IsObject)
            {
                SetJsonType(JsonType.Object);
                foreach (string key in data.Keys)
                {
                    this[key] = data[key];
                }
            }
            else
            {
                for (int i = 0; i < data.Count; i++)
                {
                    Add(data[i]);
                }
            }
        }

        public MData where(JsonData cond)
        {
            MData ret = new MData();
            for (int i = 0; i < Count; i++)
            {
                JsonData row = this[i];
                bool match = true;
                foreach (string key in cond.Keys)
                {
                    // A null condition value is ignored. Otherwise the row must contain the key
                    // and the two values must have the same text, so 5 and "5" match. Every
                    // condition key must match.
                    if (cond[key] != null && (!row.ContainsKey(key) || row[key] == null || row[key].ToString() != cond[key].ToString()))
                    {
                        match = false;
                    }
                }
                if (match)
                {
                    ret.Add(row);
                }
            }
            return ret;
        }

        public JsonData find()
        {
            return Count > 0 ? this[0] : null;
        }

        public MData select()
        {
            return this;
        }

        public MData order(string field)
        {
            List<JsonData> rows = new List<JsonData>();
            for (int i = 0; i < Count; i++)
            {
                rows.Add(this[i]);
            }
            // Sorts ascending by the number parsed from the field's text; non-numeric text makes
            // double.Parse throw. List.Sort is not stable, so rows with equal values may change
            // order.
            rows.Sort((a, b) => double.Parse(a[field].ToString()).CompareTo(double.Parse(b[field].ToString())));
            MData ret = new MData();
            foreach (JsonData row in rows)
            {
                ret.Add(row);
            }
            return ret;
        }
    }
}
