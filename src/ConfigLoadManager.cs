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
        string path = Path.Combine(Host.ResourcesFolder, "Config", fileName);
        if (!File.Exists(path))
        {
            return new MemoryStream();
        }
        return File.OpenRead(path);
    }

    public string LoadFileToString(string fileName)
    {
        using (StreamReader reader = new StreamReader(LoadFileToStream(fileName)))
        {
            return reader.ReadToEnd();
        }
    }
}
