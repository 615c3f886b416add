/*
 * Singleton created eagerly, with no members beyond its Instance accessor.
 */
namespace BrateLix.Net
{
    public class NotificationCenter
    {
        private static readonly NotificationCenter _instance = new NotificationCenter();

        public static NotificationCenter Instance
        {
            get
            {
                return NotificationCenter._instance;
            }
        }
    }
}
