/*
 * Carries a task number and the status an AGV reports for it.
 */
namespace DORDEBEXWCS_DTO.TaskInfo;

public record AGVUpdateTaskDTO(int TaskNum, int TaskState);
