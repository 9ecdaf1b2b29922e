/*
 * Holds live tasks in memory and moves each one through the statuses of its kind in
 * TaskStatusEnum. Every status change goes through SetStatus, which logs a note to the detail
 * service. When the new status is the last of its kind, SetStatus also moves the task from the
 * live list into history. Queries pass a filter to Pick, which returns the first match under
 * TaskOrderBy. Updates locate the task through Find, so a finished or unknown number gives an
 * error rather than a change.
 */
using SqlSugar;
using DORDEBEXWCS_DTO;
using DORDEBEXWCS_DTO.TaskInfo;
using DORDEBEXWCS_DTO.WMSInfo;
using static DORDEBEXWCS_Common.TaskEnum.TaskStatusEnum;
using static DORDEBEXWCS_Core.WebResponseContent;

namespace TelteVik;

public class TaskService(ITaskHtyService taskHtyService, ITaskExecuteDetailService taskExecuteDetailService) : ITaskService
{
    /// <summary>
    /// Live tasks only; a task leaves this list once it reaches a final status.
    /// </summary>
    readonly List<Dt_Task> _tasks = [];

    /// <summary>
    /// Sort keys for Pick, applied in order. Each key must name a public Dt_Task property, because
    /// Pick resolves it by reflection. By default the higher Grade wins, then the earlier
    /// CreateDate.
    /// </summary>
    public Dictionary<string, OrderByType> TaskOrderBy { set; get; } = new() { ["Grade"] = OrderByType.Desc, ["CreateDate"] = OrderByType.Asc };
    public List<int> TaskInboundTypes => [(int)InNew];
    public List<int> TaskOutboundTypes => [(int)OutNew];

    /// <summary>
    /// Where and Select stream through ToList, so each DTO is checked only after the one before it
    /// was added; a number repeated within one batch is skipped as well. Returns an error when
    /// nothing is added, including for an empty list.
    /// </summary>
    public WebResponseContent ReceiveWMSTask(List<WMSTaskDTO> taskDTOs) =>
        taskDTOs.Where(d => GetTaskInfo(d.TaskNum) == null).Select(d => Add(new(d.TaskNum, d.PalletCode, d.TaskType, d.Roadway, d.SourceAddress, d.TargetAddress, d.Grade))).ToList() is { Count: > 0 } added ? OK(data: added) : Error("All are live");

    public WebResponseContent RequestWMSTask(ConveyorLineDTO lineDTO) => Error("WMS not reached");

    /// <summary>
    /// The new number is one above the highest live number, or 1 when none is live; for example,
    /// live tasks 2 and 3 give 4. The shuttle code fills Roadway.
    /// </summary>
    public WebResponseContent AddRelocationCarTask(string SourceAddress, string TargetAddress, string ShuttleCarCode, string remark) =>
        OK(data: Add(new((_tasks.Max(t => (int?)t.TaskNum) ?? 0) + 1, null, (int)RelocationNew, ShuttleCarCode, SourceAddress, TargetAddress, 0, remark)));

    public Dt_Task QueryConveyorLineTask(string deviceNo, string currentAddress, string Barcode) => Pick(t => t.TaskState == (int)InNew && t.CurrentAddress == currentAddress && t.PalletCode == Barcode);
    public Dt_Task QueryExecutingConveyorLineTask(int taskNum, string nextAddress) => Pick(t => t.TaskNum == taskNum && OnLine(t, nextAddress));
    public Dt_Task QueryExecutingConveyorLineTask(string Barcode, string nextAddress) => Pick(t => t.PalletCode == Barcode && OnLine(t, nextAddress));
    public Dt_Task QueryCompletedConveyorLineTask(int taskNum, string currentAddress) => Pick(t => t.TaskNum == taskNum && t.TaskState == (int)Line_InFinish && t.CurrentAddress == currentAddress);
    /// <summary>
    /// Matches outbound-type tasks in any status; true selects tasks with an empty next address,
    /// false selects tasks that have one.
    /// </summary>
    public Dt_Task QuertOutProductionLineTask(bool NextAddIsNull) => Pick(t => TaskOutboundTypes.Contains(t.TaskType) && string.IsNullOrEmpty(t.NextAddress) == NextAddIsNull);
    public Dt_Task QuertStackerCraneTask(string deviceNo, TaskTypeGroup? taskTypeGroup) => CraneTask(deviceNo, "", taskTypeGroup);
    public Dt_Task QueryStackerCraneTask(string deviceNo, string currentAddress) => CraneTask(deviceNo, currentAddress, null);
    public Dt_Task QueryStackerCraneInTask(string deviceNo, string currentAddress) => CraneTask(deviceNo, currentAddress, TaskTypeGroup.InboundGroup);
    public Dt_Task QueryStackerCraneOutTask(string deviceNo, string currentAddress) => CraneTask(deviceNo, currentAddress, TaskTypeGroup.OutboundGroup);
    public Dt_Task QueryShuttleCarTask(string deviceNo, string currentAddress) => Pick(t => t.Roadway == deviceNo && t.TaskState == (int)RelocationNew && (currentAddress == "" || t.CurrentAddress == currentAddress));
    /// <summary>
    /// Unlike the single-task queries, this ignores status and TaskOrderBy and keeps list order.
    /// </summary>
    public List<Dt_Task> QueryStackerCraneOutTasks(string deviceNo, List<string> outStationCodes) =>
        _tasks.FindAll(t => t.Roadway == deviceNo && TaskOutboundTypes.Contains(t.TaskType) && outStationCodes.Contains(t.NextAddress));

    /// <summary>
    /// The assignment sets the message and also passes it as the note, so the detail reads like
    /// "SC_OutFinish j" while the status stays the same.
    /// </summary>
    public WebResponseContent UpdateTaskExceptionMessage(int taskNum, string message) => Find(taskNum, t => SetStatus(t, t.TaskState, t.ExceptionMessage = message));
    public WebResponseContent StackerCraneRequestInbound(Dt_Task task) => task.TaskState == (int)Line_InFinish ? Step(task, 1) : Error("Not at the crane");
    public void UpdateTaskStatus(int taskNum, int status) => Find(taskNum, t => SetStatus(t, status));
    public WebResponseContent UpdateTaskStatusToNext(int taskNum) => Find(taskNum, UpdateTaskStatusToNext);
    public WebResponseContent UpdateTaskStatusToNext(Dt_Task task) => Step(task, 1);
    public Dt_Task UpdatePosition(int taskNum, string currentAddress) => (Dt_Task)Find(taskNum, t => SetStatus(t, t.TaskState, t.CurrentAddress = currentAddress)).Data;
    public WebResponseContent StackCraneTaskCompleted(int taskNum) => UpdateTaskStatusToNext(taskNum);
    /// <summary>
    /// Resets the status to the task type, which is its kind's new status, and clears the message;
    /// the empty note leaves only the status name.
    /// </summary>
    public WebResponseContent TaskStatusRecovery(int taskNum) => Find(taskNum, t => SetStatus(t, t.TaskType, t.ExceptionMessage = ""));
    /// <summary>
    /// Fails at a kind's first status, because a value such as 200 - 1 is not defined.
    /// </summary>
    public WebResponseContent RollbackTaskStatusToLast(int taskNum) => Find(taskNum, t => Step(t, -1));
    public WebResponseContent ShuttleCarTaskCompleted(int taskNum, short TaskTypeComplete) => Find(taskNum, t => SetStatus(t, (int)RelocationFinish, $"code {TaskTypeComplete}"));
    public WebResponseContent AGVUpdateTaskState(AGVUpdateTaskDTO saveModel) => Find(saveModel.TaskNum, t => SetStatus(t, saveModel.TaskState));
    public Dt_Task GetTaskInfo(int taskNum) => _tasks.FirstOrDefault(t => t.TaskNum == taskNum);
    public Dt_Task GetTaskState(int TaskState, int TaskType) => Pick(t => (TaskState == 0 || t.TaskState == TaskState) && (TaskType == 0 || t.TaskType == TaskType));
    public WebResponseContent AddTask_Hty(Dt_Task task, TaskOperateTypeEnum operateType) => taskHtyService.AddTask_Hty(task, operateType);

    static bool OnLine(Dt_Task task, string nextAddress) => task.NextAddress == nextAddress && task.TaskState is (int)Line_InExecuting or (int)Line_OutExecuting;

    /// <summary>
    /// &amp;&amp; binds before ||. With no group, either Line_InFinish or OutNew matches; the
    /// inbound group accepts only the first, the outbound group only the second. An empty address
    /// matches any.
    /// </summary>
    Dt_Task CraneTask(string deviceNo, string currentAddress, TaskTypeGroup? group) => Pick(t => t.Roadway == deviceNo && (currentAddress == "" || t.CurrentAddress == currentAddress)
        && (group != TaskTypeGroup.OutboundGroup && t.TaskState == (int)Line_InFinish || group != TaskTypeGroup.InboundGroup && t.TaskState == (int)OutNew));

    /// <summary>
    /// Ordering by a constant starts an ordered sequence, so each TaskOrderBy entry can chain as
    /// ThenBy or ThenByDescending. The sort is stable, so full ties keep list order.
    /// </summary>
    Dt_Task Pick(Func<Dt_Task, bool> where) => TaskOrderBy.Aggregate(_tasks.Where(where).OrderBy(t => 0), (sorted, order) =>
    {
        Func<Dt_Task, object> key = typeof(Dt_Task).GetProperty(order.Key).GetValue;
        return order.Value == OrderByType.Asc ? sorted.ThenBy(key) : sorted.ThenByDescending(key);
    }).FirstOrDefault();

    Dt_Task Add(Dt_Task task)
    {
        _tasks.Add(task);
        return (Dt_Task)SetStatus(task, task.TaskType, "added").Data;
    }

    WebResponseContent Find(int taskNum, Func<Dt_Task, WebResponseContent> change) => GetTaskInfo(taskNum) is { } task ? change(task) : Error($"No live task {taskNum}");
    /// <summary>
    /// The gaps between kinds (104 to 200, 204 to 300) make a step past the last status or before
    /// the first one fail.
    /// </summary>
    WebResponseContent Step(Dt_Task task, int by) => Enum.IsDefined((TaskStatusEnum)task.TaskState + by) ? SetStatus(task, task.TaskState + by) : Error("No such status");

    WebResponseContent SetStatus(Dt_Task task, int status, string note = "")
    {
        task.TaskState = status;
        // A defined status whose next value is undefined ends its kind (104, 204, 302). The Remove
        // guard writes history only once, even if a removed task object is set again.
        if (Enum.IsDefined((TaskStatusEnum)status) && !Enum.IsDefined((TaskStatusEnum)status + 1) && _tasks.Remove(task))
            AddTask_Hty(task, TaskOperateTypeEnum.TaskCompleted);
        // An undefined status prints as its number; Trim drops the trailing space when the note is
        // empty.
        var description = $"{(TaskStatusEnum)status} {note}".Trim();
        taskExecuteDetailService.AddTaskExecuteDetail(task.TaskNum, description);
        return OK(description, task);
    }
}
