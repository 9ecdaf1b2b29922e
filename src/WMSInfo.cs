namespace DORDEBEXWCS_DTO.WMSInfo;

/// <summary>
/// Fields map onto Dt_Task; TaskNum decides whether a live task already exists.
/// </summary>
public record WMSTaskDTO(int TaskNum, string PalletCode, int TaskType, string Roadway, string SourceAddress, string TargetAddress, int Grade);
