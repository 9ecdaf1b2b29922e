using DORDEBEXWCS_Common.TaskEnum;
using DORDEBEXWCS_Core;
using DORDEBEXWCS_ITaskInfoRepository;
using DORDEBEXWCS_Model.Models;

namespace TelteVik
{
    public class TaskHtyService : ITaskHtyService
    {
        public ITaskHtyRepository TaskHtyRepository { get; } = new TaskHtyRepository();

        public WebResponseContent AddTask_Hty(Dt_Task Task, TaskOperateTypeEnum OperateType)
        {
            TaskHtyRepository.Add(new Dt_Task_Hty(Task, OperateType));
            return WebResponseContent.OK();
        }
    }
}
