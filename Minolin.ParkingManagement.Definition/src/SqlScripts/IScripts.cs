/*
 * Groups script names into three interfaces, for settings, tariffs and traffic logs; the members
 * take nothing and return nothing, so only their names carry meaning.
 */
namespace Minolin.ParkingManagement.Definition.SqlScripts;

// The names of the service's embedded SQL scripts, taken with nameof.

public interface ISettingsScript
{
    void GetSettings();
    void EditSettings();
}

public interface ITariffScript
{
    void GetTariffs();
    void AddTariff();
    void EditTariff();
    void RemoveTariff();
    void GetTariffDetails();
    void AddTariffDetails();
    void RemoveTariffDetails();
}

public interface ITrafficLogScript
{
    void GetTrafficLogs();
    void GetLastTrafficLog();
    void AddTrafficLog();
    void EditTrafficLog();
    void RemoveTrafficLog();
}
