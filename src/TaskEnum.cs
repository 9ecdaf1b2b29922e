namespace DORDEBEXWCS_Common.TaskEnum;

public enum TaskTypeGroup { InboundGroup, OutboundGroup }

public enum TaskOperateTypeEnum { TaskCompleted }

// Each kind's statuses in order; its type code is its new status.
public enum TaskStatusEnum
{
    OutNew = 100, SC_OutExecuting, SC_OutFinish, Line_OutExecuting, OutFinish,
    InNew = 200, Line_InExecuting, Line_InFinish, SC_InExecuting, InFinish,
    RelocationNew = 300, RelocationExecuting, RelocationFinish
}
