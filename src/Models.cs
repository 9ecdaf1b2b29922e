/*
 * Defines the task record, a history entry that pairs a task with an operation type, and a
 * timestamped execution note keyed by task number.
 */
namespace DORDEBEXWCS_Model.Models;

public record Dt_Task(int TaskNum, string PalletCode, int TaskType, string Roadway, string SourceAddress, string TargetAddress, int Grade, string Remark = null)
{
    public int TaskState { get; set; }
    /// <summary>
    /// Both addresses start at the route ends: the current address at the source, the next address
    /// at the target.
    /// </summary>
    public string CurrentAddress { get; set; } = SourceAddress;
    public string NextAddress { get; set; } = TargetAddress;
    public string ExceptionMessage { get; set; }
    public DateTime CreateDate { get; } = DateTime.Now;
}

public record Dt_Task_Hty(Dt_Task Task, TaskOperateTypeEnum OperateType);

public record Dt_TaskExecuteDetail(int TaskNum, string Description, DateTime CreateDate);
