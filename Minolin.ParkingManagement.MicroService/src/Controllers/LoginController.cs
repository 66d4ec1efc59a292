/*
 * Checks a national code and password against the stored user row and, on success, issues a new
 * token. Login first requires a non-empty ability list and reads one row through the Login
 * procedure. It then compares password hashes byte by byte and refuses a login within five seconds
 * of the last recorded one. Otherwise it saves the new token and login time through EditUserLogin.
 */
using Minolin.Core;
using Minolin.Core.SqlHelper;
using Minolin.MicroService.ServiceModel;
using Minolin.ParkingManagement.Definition;
using Minolin.ParkingManagement.MicroService.Classes;
using System.Data.Common;

namespace Minolin.ParkingManagement.MicroService.Controllers
{
    [Controller("login")]
    public class LoginController
    {
        private record UserInfo(long ID, string NationalCode, byte[] Password, string FirstName, string LastName, DateTime? LastLoginCheck, byte[] Token, byte[] Image);

        private LoggerBase _logger;
        public LoginController(FileLogger loggerBase)
        {
            _logger = loggerBase;
        }

        [HttpPost]
        public IResult Login(Login login, out User? user)
        {
            if (Global.Abilities == null || Global.Abilities.Length == 0)
            {
                user = null;
                return Results.Problem("لایسنس برنامه یافت نشد");
            }
            user = null;
            IResult result;
            if ((result = SqlWrapper.ExecuteReaderSingleRow(new Dictionary<string, object?>() { { "NationalCode", login.NationalCode } }, _logger,
                out UserInfo? info, "Login")) != null)
                return result;
            var hashedPassword = Global.Hash(login.Password);
            // A missing row leaves info null, so this length test compares against null and fails,
            // giving Unauthorized just as a wrong password does.
            if (hashedPassword.Length == info?.Password?.Length)
            {
                for (int i = 0; i < info.Password.Length; i++)
                {
                    if (hashedPassword[i] != info.Password[i])
                    {
                        return Results.Unauthorized();
                    }
                }
                // With LastLoginCheck 3 seconds ago the result is Conflict; at 6 seconds, or with
                // no recorded check, a new token is issued and stored.
                if (info.LastLoginCheck == null || (DateTime.Now - info.LastLoginCheck.Value).TotalSeconds > 5)
                {
                    var token = Global.GenerateToken();
                    user = new(info.ID, info.NationalCode, info.FirstName, info.LastName, null, info.Image, token, null);
                    SqlWrapper.ExecuteNonQuery(new Dictionary<string, object>() { { nameof(info.Token), token }, { nameof(info.LastLoginCheck), DateTime.Now }, { nameof(info.ID), info.ID } }, _logger, "EditUserLogin");
                    return Results.Ok();
                }
                else
                {
                    return Results.Conflict("ورود هم زمان دو کاربر امکان پذیر نیست");
                }
            }
            else return Results.Unauthorized();
        }
    }
}
