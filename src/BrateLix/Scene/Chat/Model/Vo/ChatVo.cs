/*
 * Empty chat value class with no fields.
 */
namespace BrateLix.Scene.Chat.Model.Vo
{
    public class ChatVo
    {
    }
}
