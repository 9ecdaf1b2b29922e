using DORDEBEXWCS_Core;
using DORDEBEXWCS_Model.Models;

namespace TelteVik
{
    public class TaskExecuteDetailService : ITaskExecuteDetailService
    {
        private readonly List<Dt_TaskExecuteDetail> _details = new();

        public void AddTaskExecuteDetail(int taskId, string description = "") => _details.Add(new(taskId, description, DateTime.Now));

        public void AddTaskExecuteDetail(List<int> taskNums, string description = "") => taskNums.ForEach(n => AddTaskExecuteDetail(n, description));

        public WebResponseContent GetDetailDatas(int taskNum) => Read(taskNum, d => d);

        public WebResponseContent GetDetailInfo(int taskNum) => Read(taskNum, d => string.Join("; ", d.Select(x => x.Description)));

        private WebResponseContent Read(int taskNum, Func<List<Dt_TaskExecuteDetail>, object> view) =>
            _details.Where(d => d.TaskNum == taskNum).ToList() is { Count: > 0 } details ? WebResponseContent.OK(data: view(details)) : WebResponseContent.Error($"No details for task {taskNum}");
    }
}
