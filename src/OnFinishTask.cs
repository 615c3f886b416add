// 任务完成委托
public delegate void OnFinishTask(int result);
