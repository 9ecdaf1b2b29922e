/*
 * Carries a conveyor device number, its current address and a scanned barcode.
 */
namespace DORDEBEXWCS_DTO;

public record ConveyorLineDTO(string DeviceNo, string CurrentAddress, string Barcode);
