/*
 * Immutable record pairing the strings SerialOne and SerialThree, compared by value.
 */
namespace Minolin.ParkingManagement.Definition
{
    public record ActivationData(string SerialOne, string SerialThree);
}
