using Minolin.Core;
using Minolin.Core.ParkingManagement.PlugIns.PlugIn;
using Minolin.Core.SqlHelper;
using Minolin.ParkingManagement.Definition;
using Minolin.ParkingManagement.MicroService.Properties;
using System.Globalization;
using System.Net;
using System.Net.Http.Json;
using System.Security.Cryptography;
using System.Text;

namespace Minolin.ParkingManagement.MicroService.Classes
{
    /// <summary>
    /// different global Methods and variables
    /// </summary>
    public static class Global
    {
        #region Assembly
        public static int ProductID { get => 65798; }
        /// <summary>
        /// it determines what and how many abilities we have in the project.
        /// </summary>
        public static byte AbLimitation { get => 12; }

        /// <summary>
        /// It indicates that the user has access to that ability.
        /// We check authorization with these values.
        /// </summary>
        public static bool[] Abilities { get; set; }

        /// <summary>
        /// This value creates information about the current user during the session.
        /// </summary>
        public static byte[] Limitations { get; set; }

        #endregion

        #region Client
        public static HttpClient Client { get; set; }
        #endregion

        #region Culture

        /// <summary>
        /// This culture is intended to be used anywhere that a fixed English culture is required.
        /// </summary>
        public static readonly CultureInfo EnCulture = new("en-US");
        #endregion

        #region PlugIns
        public static PlugInManager PlugInManager { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// validate the given token.
        /// </summary>
        /// <param name="token">The token to be validated.</param>
        /// <param name="logger">The logger.</param>
        /// <param name="isAdmin">
        /// If the token is valid and belongs to an admin, returns true, if the token is valid but does not belong to an admin, return false.
        /// </param>
        /// <param name="userID">
        /// If the token is valid, returns ID of the user it belongs to.
        /// </param>
        public static IResult? ValidateToken(string token, LoggerBase logger, out bool? isAdmin, out long? userID)
        {
            if (Abilities is null || Abilities.Length == 0)
            {
                isAdmin = null;
                userID = null;
                return Results.Problem("خطای دسترسی");
            }
            else if (token == null || token.Trim() == string.Empty)
            {
                isAdmin = null;
                userID = null;
                return Results.Unauthorized();
            }
            else
            {
                var check = SqlWrapper.ExecuteReaderSingleRow<User>(
                new Dictionary<string, dynamic?>()
                    {
                    {"Token",Convert.FromBase64String(token) }
                    },
                    logger, out var user, "GetUsers");
                if (check != null)
                {
                    isAdmin = null;
                    userID = null;
                    return check;
                }

                if (user != null)
                {
                    if (user.NationalCode.Trim().Equals("admin", StringComparison.CurrentCultureIgnoreCase))
                    {

                        isAdmin = true;
                        userID = user.ID;
                        return null;

                    }
                    else
                    {
                        isAdmin = false;
                        userID = user.ID;
                        return null;
                    }
                }
                else
                {
                    isAdmin = null;
                    userID = null;
                    return Results.Unauthorized();
                }
            }

        }

        public static IResult? ValidateToken(string token, LoggerBase logger, out bool? isAdmin)
            => ValidateToken(token, logger, out isAdmin, out _);
        public static IResult? CheckSqlResult<T>(object obj, string propertyName, object? value, out T result)
        {
            // Add scripts read as long? answer their codes as long, others as int.
            if (obj is int or long && Convert.ToInt64(obj) is var check && check < 0)
            {
                result = default;
                return check switch
                {
                    -1 => Results.NotFound(),
                    -2 => Results.Conflict(string.Format(EnCulture,Resources.F_DuplicateItem, propertyName,value)),
                    _ => Results.Conflict(Resources.InconsistentData)
                };
            }
            obj = Convert.ToInt64(obj);
            result = (T)obj;
            return null;
        }

        public static byte[] Hash(string value)
        {
            byte[] ByteArrayToHash = Encoding.UTF8.GetBytes(value);
            byte[] hashedBytes = MD5.HashData(ByteArrayToHash);
            return hashedBytes;

        }

        public static byte[] GenerateToken()
        {
            // The token is 64 bits from a cryptographic random source.
            return RandomNumberGenerator.GetBytes(8);
        }
        #endregion

        /// <summary>
        /// در صورتی که عملیات دچار مشکل شود بدون پیام نتیجه ی نا موفقیت برگشت داده می‌شود
        /// </summary>
        /// <param name="loggerBase">فایل خطا نگار</param>
        public static List<Setting>? GetSettings(FileLogger loggerBase)
        {
            var check = SqlWrapper.ExecuteReader<Setting>(
                    new Dictionary<string, dynamic?>()
                    {
                        { "Name" , null},
                    },
                    loggerBase,
                    out List<Setting>? settings, "GetSettings");
            if (check != null) { return null; }
            return settings;
        }

        public static async Task<Result<T>> GetAsync<T>(string url)
        {
            HttpResponseMessage? response = null;
            Result<T> r = new();
            try
            {
                response = await Client.GetAsync(url);
                response.EnsureSuccessStatusCode();
                r.Value = await response.Content.ReadFromJsonAsync<T>();
                r.IsSuccess = true;
                return r;
            }
            catch (Exception ex)
            {
                if (response?.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    r.Message = "دسترسی مجاز نیست";
                    return r;
                }
                if(response?.StatusCode == HttpStatusCode.Conflict)
                {
                    r.Message =await response.Content.ReadFromJsonAsync<string>();
                    return r;
                }
                else if (ex.InnerException?.Message == "No connection could be made because the target machine actively refused it.")
                {
                    r.Message = "پاسخی از سمت سرور دریافت نشد";
                    return r;
                }
                else if (response?.StatusCode == System.Net.HttpStatusCode.InternalServerError)
                {
                    r.Message = "سمت سرور خطایی رخ داده است";
                    return r;
                }
                else if (response?.StatusCode == System.Net.HttpStatusCode.NotFound)
                {
                    r.Message = "اطلاعات خواسته شده یافت نشد";
                    return r;
                }

                r.Message = ex.Message;
                return r;
            }
        }
        public static int? Round(int? value)
        {
            if (value > 10000)
            {
                var mod = value % 10000;// این قیمت ی  1000 تومان میانده
                if (mod > 4999)
                {
                    var multiply = 10000 - mod;
                    value = value + multiply;
                }
                else
                {
                    value = value - mod;
                }
            }
            return value;
        }

    }
}
