/*
 * Walks three received tasks and one relocation task through the service. It checks the logged
 * notes, the query results and the history count. Each step relies on the state that the earlier
 * steps left.
 */
using TelteVik;
using Xunit;
using static DORDEBEXWCS_Common.TaskEnum.TaskStatusEnum;

public class TaskServiceTests
{
    [Fact]
    public void TasksWalkTheirStatusesIntoHistory()
    {
        var history = new TaskHtyService();
        var details = new TaskExecuteDetailService();
        ITaskService tasks = new TaskService(history, details);
        // Task 1 is inbound from L to A; tasks 2 and 3 are outbound, with grades 1 and 2.
        tasks.ReceiveWMSTask([new(1, "P1", 200, "S", "L", "A", 1), new(2, "", 100, "S", "B", "", 1), new(3, "", 100, "S", "C", "O", 2)]);
        Assert.False(tasks.ReceiveWMSTask([new(1, "", 0, "", "", "", 0)]).Status);
        Assert.False(tasks.RollbackTaskStatusToLast(1).Status);
        tasks.UpdateTaskStatusToNext(tasks.QueryConveyorLineTask("", "L", "P1"));
        Assert.False(tasks.StackerCraneRequestInbound(tasks.QueryExecutingConveyorLineTask("P1", "A")).Status);
        tasks.UpdateTaskStatusToNext(1);
        tasks.StackerCraneRequestInbound(tasks.QueryCompletedConveyorLineTask(1, "L"));
        tasks.RollbackTaskStatusToLast(1);
        tasks.UpdateTaskStatus(1, (int)SC_InExecuting);
        // InFinish is final, so task 1 moves to history.
        tasks.StackCraneTaskCompleted(1);
        Assert.Equal("InNew added; Line_InExecuting; Line_InFinish; SC_InExecuting; Line_InFinish; SC_InExecuting; InFinish", details.GetDetailInfo(1).Data);
        Assert.Equal(3, Assert.Single(tasks.QueryStackerCraneOutTasks("S", ["O"])).TaskNum);
        Assert.Equal(2, tasks.QuertOutProductionLineTask(true).TaskNum);
        // With Grade ascending, the outbound crane query on S picks task 2 (grade 1) over task 3
        // (grade 2).
        tasks.TaskOrderBy = new() { ["Grade"] = SqlSugar.OrderByType.Asc };
        tasks.AGVUpdateTaskState(new(tasks.QueryStackerCraneOutTask("S").TaskNum, (int)SC_OutFinish));
        tasks.UpdateTaskExceptionMessage(2, "j");
        tasks.TaskStatusRecovery(2);
        Assert.Equal("OutNew added; SC_OutFinish; SC_OutFinish j; OutNew", details.GetDetailInfo(2).Data);
        // Live tasks 2 and 3 give this relocation task the number 4.
        tasks.AddRelocationCarTask("A", "B", "C");
        tasks.ShuttleCarTaskCompleted(tasks.QueryShuttleCarTask("C").TaskNum, 7);
        details.AddTaskExecuteDetail([4, 9], "n");
        Assert.Equal("RelocationNew added; RelocationFinish code 7; n", details.GetDetailInfo(4).Data);
        // Tasks 1 and 4 reached final statuses.
        Assert.Equal(2, history.TaskHtyRepository.Count);
        Assert.Null(tasks.UpdatePosition(9, "A"));
        Assert.Equal(2, tasks.GetTaskState().TaskNum);
    }
}
