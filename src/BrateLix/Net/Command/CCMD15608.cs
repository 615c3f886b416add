/*
 * Request carrying a type, a task_id and a code string.
 */
namespace BrateLix.Net.Command
{
    public class CCMD15608 : BaseCommand
    {
        public int type;
        public int task_id;
        public string code;
    }
}
