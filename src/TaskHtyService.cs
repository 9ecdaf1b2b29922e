/*
 * Records task history in a list repository; each entry stores a record copy of the task, so later
 * edits to the task leave the entry unchanged.
 */
using DORDEBEXWCS_ITaskInfoRepository;

namespace TelteVik;

public class TaskHtyService : ITaskHtyService
{
    public ITaskHtyRepository TaskHtyRepository { get; } = new TaskHtyRepository();

    public WebResponseContent AddTask_Hty(Dt_Task Task, TaskOperateTypeEnum OperateType)
    {
        TaskHtyRepository.Add(new(Task with { }, OperateType));
        return WebResponseContent.OK();
    }
}
