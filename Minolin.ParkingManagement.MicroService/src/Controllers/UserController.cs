/*
 * Exposes the User route's endpoints for reading, creating, editing and deleting user records, and
 * for updating a password or the last login check. Every action first passes the header token to
 * Global.ValidateToken, which finds the user by the decoded token bytes; all writes except the
 * login check also require the admin flag. Database work goes through named SqlWrapper commands,
 * and any non-null IResult from a step is returned at once as the response.
 */
using Minolin.Core;
using Minolin.Core.SqlHelper;
using Minolin.MicroService.ServiceModel;
using Minolin.ParkingManagement.Definition;
using Minolin.ParkingManagement.MicroService.Classes;
using Minolin.ParkingManagement.MicroService.Properties;

namespace Minolin.ParkingManagement.MicroService.Controllers
{
   [ControllerAttribute("User")]
   public class UserController
   {

      #region Constructors
      /// <summary>
      /// Set once by the constructor and passed to token validation and every SqlWrapper call.
      /// </summary>
      private readonly LoggerBase _logger;

      public UserController(FileLogger loggerBase) => _logger = loggerBase;
      #endregion

      #region GetUsers
      [HttpGet]
      public IResult GetUsers(
          long? userID,
          int? nationalCode,
          string? firstName,
          string? lastName,
          string? phoneNumber,
          [Header("token")] string token,
          out List<User>? users)
      {
         // The admin flag is discarded here, so any user with a valid token may query users.
         IResult? check = Global.ValidateToken(token, _logger, out _);
         if (check != null)
         {
            users = null;
            return check;
         }

         // Each nullable argument becomes a named parameter of GetUsers, the same command
         // Global.ValidateToken calls with only a Token parameter.
         var query = new Dictionary<string, dynamic?>
       {
           { "ID",userID },
           { "NationalCode", nationalCode },
           { "FirstName", firstName },
           { "LastName", lastName },
           { "PhoneNumber", phoneNumber }

       };

         check = SqlWrapper.ExecuteReader<User>(
             query,
             _logger,
             out users,
             "GetUsers");

         if (check != null) { return check; }

         // The found users leave through the out parameter, while the HTTP body itself is empty.
         return Results.Ok(null);
      } 
      #endregion

      #region AddUser
      [HttpPost]
      public IResult AddUser(User user, [Header("token")] string token, out long? userID)
      {
         // A null result means success; a non-null one (no abilities loaded, empty or unknown
         // token, database failure) is returned unchanged.
         IResult? check = Global.ValidateToken(token, _logger, out bool? isAdmin);
         if (check != null)
         {
            userID = null;
            return check;
         }

         // isAdmin is nullable, so comparing with true rejects both false and null.
         if (isAdmin != true)
         {
            userID = null;
            return Results.Unauthorized();
         }

         // Checked before hashing, since Global.Hash hands the value to Encoding.UTF8.GetBytes,
         // which throws on null.
         if (user.Password == null)
         {
            userID = null;
            return Results.BadRequest(string.Format(Global.EnCulture, Resources.F_ItemCannotBeEmpty, Resources.Password));
         }

         // The variable must be assigned before it is passed by ref, and ExecuteScalar writes the
         // scalar result into it.
         userID = null;
         // The user's properties form the parameters, plus a Passwordd entry that holds the MD5
         // hash of the password instead of its text.
         check = SqlWrapper.ExecuteScalar<long?, User>(
             user,
             new Dictionary<string, dynamic?>() { { "Passwordd", Global.Hash(user.Password) } },
             _logger,
             ref userID,
             "AddUser");

         if (check != null) { return check; }

         // A negative scalar is an error code: -1 gives NotFound, -2 a duplicate conflict naming
         // NationalCode and its value, and other negatives an inconsistency conflict. Otherwise
         // the value is converted to long and written back to userID.
         check = Global.CheckSqlResult(userID, nameof(User.NationalCode), user.NationalCode, out userID);
         if (check != null) { return check; }

         return Results.Ok(null);
      }
      #endregion

      #region EditUser
      [HttpPut]
      public IResult EditUser(User user, [Header("token")] string token)
      {
         IResult? check = Global.ValidateToken(token, _logger, out bool? isAdmin);
         if (check != null) { return check; }

         if (isAdmin != true) { return Results.Unauthorized(); }

         // The scalar arrives as an object, and only CheckSqlResult interprets it as a numeric
         // status code.
         check = SqlWrapper.ExecuteScalar(user, _logger, out object obj, "EditUser");
         if (check != null) { return check; }

         // obj is reused as the out target, and only the returned IResult matters, so -2, for
         // example, reports a NationalCode duplicate.
         check = Global.CheckSqlResult(obj, nameof(User.NationalCode), user.NationalCode, out obj);
         if (check != null) { return check; }

         return Results.Ok(null);
      }
      #endregion

      #region RemoveUser
      [HttpDelete]
      public IResult RemoveUser(
          long userID,
          [Header("token")] string token)
      {
         IResult? check = Global.ValidateToken(token, _logger, out bool? isAdmin);
         if (check != null) { return check; }

         if (isAdmin != true) { return Results.Unauthorized(); }

         // Only the ID is passed, and success depends solely on SqlWrapper returning no error
         // result.
         check = SqlWrapper.ExecuteNonQuery(userID, _logger, "RemoveUser");
         if (check != null) { return check; }

         return Results.Ok(null);
      } 
      #endregion

      #region ChangePassword
      [HttpPut(nameof(ChangePassword))]
      public IResult ChangePassword(User user, [Header("token")] string token)
      {
         IResult? check = Global.ValidateToken(token, _logger, out bool? isAdmin);
         if (check != null) { return check; }

         // Only admins may change a password, including their own.
         if (isAdmin != true) { return Results.Unauthorized(); }
         if (user.Password == null)
         {
            return Results.BadRequest(string.Format(Global.EnCulture,Resources.F_ItemCannotBeEmpty, Resources.Password));
         }

         // Only the target ID and the new MD5 hash are sent, so other fields of the posted user
         // are ignored.
         check = SqlWrapper.ExecuteNonQuery(new Dictionary<string, dynamic?>()
       {
           { nameof(User.ID), user.ID },
           { "Passwordd", Global.Hash(user.Password) },
       },
         _logger, "ChangePassword");

         if (check != null) { return check; }

         return Results.Ok(null);
      }
      #endregion

      #region EditLastLogInCheck
      [HttpPut(nameof(EditLastLogInCheck))]
      public IResult EditLastLogInCheck([Header("token")] string token)
      {
         // This overload also yields the token owner's ID for the update below, and no admin check
         // applies.
         IResult? check = Global.ValidateToken(token, _logger, out _, out long? id);
         if (check != null) { return check; }

         // Sends the raw token bytes, the current local time and the resolved ID. Validation
         // already decoded the token the same way, so a malformed value throws there and never
         // reaches this call.
         check = SqlWrapper.ExecuteNonQuery(
             new Dictionary<string, dynamic?>()
             {
                { "Token",Convert.FromBase64String(token)},
                { nameof(User.LastLoginCheck), DateTime.Now},
                { "ID", id}
             },
             _logger,
             "EditUserLogin");
         if (check != null) { return check; }

         return Results.Ok(null);
      } 
      #endregion
   }
}
