/*
 * Record struct holding IP, port, server name, an authentication flag and credentials.
 */
namespace Minolin.ParkingManagement.Definition
{
    public record struct ServiceConfig(string IP, int Port, string ServerName, bool Authentication, string UserName, string Password);
}
