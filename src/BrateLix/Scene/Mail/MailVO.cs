/*
 * Mail value with an id, content and an award string that defaults to empty.
 */
namespace BrateLix.Scene.Mail
{
    public class MailVO
    {
        public int id;
        public string award = string.Empty;
        public string content;
    }
}
