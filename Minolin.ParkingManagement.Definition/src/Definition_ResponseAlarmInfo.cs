/*
 * Nested records: ResponseAlarmInfo wraps one ResponseAlarmInfoPlate carrying three string fields.
 */
namespace Minolin.ParkingManagement.Definition
{
    public record ResponseAlarmInfoPlate(string Info, string Content, string Is_Pay);

    public record ResponseAlarmInfo(ResponseAlarmInfoPlate Response_AlarmInfoPlate);
}
