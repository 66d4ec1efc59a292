/*
 * Positional records nest a plate alarm four levels deep: AlarmInfo holds AlarmInfoPlate, whose
 * Result holds PlateResult with the license text and image fragment.
 */
using System.Text.Json;

namespace Minolin.ParkingManagement.Definition;

public record AlarmInfo(AlarmInfoPlate AlarmInfoPlate);

public record AlarmInfoPlate(int Channel, string DeviceName, string IPAddr, int OpenFlag, string SerialNO, Result Result);

public record Result(PlateResult PlateResult);

public record PlateResult(string ImageFragmentFile, int ImageFragmentFileLen, bool Realplate, string License);

/// <summary>
/// The last three parameters default to null, so callers may omit tariff, user and payment type.
/// </summary>
public record PlateInfo(string CarPlate, string[] Items, byte? PlateType, string CardNumber, long DeviceID, long ParkingID, long DoorID, byte[] Image, long? TariffID = null, long? UserID = null, byte? PaymentType = null);
