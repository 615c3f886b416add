/*
 * Four task states, 0 to 3; TaskVO.state holds one.
 */
namespace BrateLix.Scene.Task
{
    public enum TaskState
    {
        TASK_NEW = 0,
        TASK_READ = 1,
        TASK_FINISH = 2,
        TASK_AWARD = 3
    }
}
