using DORDEBEXWCS_Common.TaskEnum;
using DORDEBEXWCS_Model.Models;
using TelteVik;

public class HistoryAndDetailTests
{
    [Fact]
    public void HistoryKeepsSnapshotWithOperateType()
    {
        var service = new TaskHtyService();
        var task = new Dt_Task { TaskNum = 1, CurrentAddress = "A" };
        service.AddTask_Hty(task, TaskOperateTypeEnum.TaskCompleted);
        task.CurrentAddress = "B";
        var hty = Assert.Single(service.TaskHtyRepository);
        Assert.Equal((1, "A", TaskOperateTypeEnum.TaskCompleted), (hty.TaskNum, hty.CurrentAddress, hty.OperateType));
    }

    [Fact]
    public void DetailsAreAddedAndRead()
    {
        var service = new TaskExecuteDetailService();
        service.AddTaskExecuteDetail(1, "a");
        service.AddTaskExecuteDetail([1, 2], "b");
        Assert.Equal("a; b", service.GetDetailInfo(1).Data);
        Assert.Single((List<Dt_TaskExecuteDetail>)service.GetDetailDatas(2).Data);
        Assert.False(service.GetDetailInfo(3).Status);
    }
}
