/*
 * Declares a user's numeric ID, user name, FirsName, last name, personnel code and status byte.
 */
namespace Minolin.MicroService.ServiceModel.Interfaces;

public interface IUserInfo
{
    int UserID { get; set; }
    string UserName { get; set; }
    string FirsName { get; set; }
    string LastName { get; set; }
    string PersonnelCode { get; set; }
    byte StatusID { get; set; }
}
