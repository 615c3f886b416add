/*
 * Singleton holding one isBack flag, false until something sets it.
 */
namespace BrateLix.Scene.Arena
{
    public class ArenaManager
    {
        private static readonly ArenaManager _instance = new ArenaManager();

        public static ArenaManager Instance
        {
            get
            {
                return _instance;
            }
        }

        public bool isBack;
    }
}
