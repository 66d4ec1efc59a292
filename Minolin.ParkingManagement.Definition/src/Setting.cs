/*
 * An immutable positional record pairs an ID and name with a string value.
 */
namespace Minolin.ParkingManagement.Definition;

public record Setting(long ID, string Name, string Value);
