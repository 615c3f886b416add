/*
 * Value record holding an int Id, a Name and a ConfigFilePath string.
 */
namespace BrateLix.Scene
{
    public struct SenceData
    {
        public int Id;
        public string Name;
        public string ConfigFilePath;
    }
}
