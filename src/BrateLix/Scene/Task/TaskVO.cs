/*
 * One row of task.txt or huodong.txt, keyed by task_id; state is also set from the local server.
 */
namespace BrateLix.Scene.Task
{
    public class TaskVO
    {
        public int task_id;
        public int beforetask;
        public int type;
        public string title;
        public string desc;
        public string condition;
        public string award;
        public int num;
        public int total_num;
        public TaskState state;
    }
}
