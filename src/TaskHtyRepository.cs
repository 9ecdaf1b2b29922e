/*
 * Exposes a plain in-memory list as the task history collection.
 */
namespace DORDEBEXWCS_ITaskInfoRepository;

public interface ITaskHtyRepository : ICollection<Dt_Task_Hty> { }

public class TaskHtyRepository : List<Dt_Task_Hty>, ITaskHtyRepository { }
