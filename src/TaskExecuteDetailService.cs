/*
 * Keeps an in-memory log of timestamped notes per task number; notes are only appended.
 * GetDetailDatas returns a task's notes in insertion order, or an error when it has none.
 * GetDetailInfo joins their descriptions with "; ".
 */
using static DORDEBEXWCS_Core.WebResponseContent;

namespace TelteVik;

public class TaskExecuteDetailService : ITaskExecuteDetailService
{
    readonly List<Dt_TaskExecuteDetail> _details = [];

    public void AddTaskExecuteDetail(int taskId, string description) => _details.Add(new(taskId, description, DateTime.Now));
    public void AddTaskExecuteDetail(List<int> taskNums, string description) => taskNums.ForEach(n => AddTaskExecuteDetail(n, description));
    public WebResponseContent GetDetailDatas(int taskNum) => _details.FindAll(d => d.TaskNum == taskNum) is { Count: > 0 } found ? OK(data: found) : Error($"No details for {taskNum}");
    public WebResponseContent GetDetailInfo(int taskNum) =>
        GetDetailDatas(taskNum) is { Data: List<Dt_TaskExecuteDetail> found } ? OK(data: string.Join("; ", found.Select(d => d.Description))) : GetDetailDatas(taskNum);
}
