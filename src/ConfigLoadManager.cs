/*
 * Reads a config file from Resources under "Config/", using the name without its extension, so
 * "skill.txt" loads "Config/skill". A missing asset gives an empty stream, so LoadFileToString
 * returns "" instead of failing.
 */
using System.IO;
using UnityEngine;

public class ConfigLoadManager
{
    private static readonly ConfigLoadManager _instance = new ConfigLoadManager();

    public static ConfigLoadManager Instance
    {
        get
        {
            return ConfigLoadManager._instance;
        }
    }

    public Stream LoadFileToStream(string fileName)
    {
        TextAsset asset = Resources.Load<TextAsset>("Config/" + Path.GetFileNameWithoutExtension(fileName));
        return new MemoryStream(asset != null ? asset.bytes : new byte[0]);
    }

    public string LoadFileToString(string fileName)
    {
        using (StreamReader reader = new StreamReader(LoadFileToStream(fileName)))
        {
            return reader.ReadToEnd();
        }
    }
}
