using DORDEBEXWCS_Common.TaskEnum;

namespace DORDEBEXWCS_Model.Models
{
    public record Dt_Task
    {
        public int TaskNum { get; set; }
        public string PalletCode { get; set; }
        public int TaskType { get; set; }
        public int TaskState { get; set; }
        public string Roadway { get; set; }
        public string SourceAddress { get; set; }
        public string TargetAddress { get; set; }
        public string CurrentAddress { get; set; }
        public string NextAddress { get; set; }
        public string ExceptionMessage { get; set; }
        public int Grade { get; set; }
        public string Remark { get; set; }
        public DateTime CreateDate { get; set; }
    }

    public record Dt_Task_Hty : Dt_Task
    {
        public Dt_Task_Hty(Dt_Task task, TaskOperateTypeEnum operateType) : base(task) => OperateType = operateType;

        public TaskOperateTypeEnum OperateType { get; set; }
    }

    public record Dt_TaskExecuteDetail(int TaskNum, string Description, DateTime CreateDate);
}
