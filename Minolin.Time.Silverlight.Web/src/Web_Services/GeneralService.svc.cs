/*
 * Exposes the application's general administration operations to the client as one WCF service:
 * settings, laws, employment and holiday types, locations, work types, licensing data, the user's
 * current month and captcha images. Almost every operation hands a lambda to
 * GlobalClass.RunWithCheck together with the caller's token and its own MethodBase; the lambda
 * receives a userID and forwards to SettingClass, GlobalClass or UserUtil. Collection and flag
 * queries return Item1 of what RunWithCheck gives back. The two start-date update paths are the
 * only places that manage a connection and transaction themselves, so that date processing and the
 * settings write are committed or rolled back together. A few operations take no token and call
 * their helpers directly.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Activation;
using Solmevel;
using Solmevel.Web;
using Minolin.Common;
using Minolin.Time.Framework;
using Minolin.Time.General;
using Minolin.Time.Setting;
using System.Web.Configuration;

namespace Minolin.Time.Silverlight.Web.Web_Services
{
    /// <summary>
    /// One instance serves all calls with ConcurrencyMode.Multiple, so calls can run at the same
    /// time on that instance. The class keeps no fields, and every operation works only from its
    /// arguments and shared static helpers.
    /// </summary>
    [ServiceContract(Namespace = "")]
    [SilverlightFaultBehavior]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single,
                     ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class GeneralService
    {
        #region Settings

        /// <summary>
        /// Builds the settings map from SettingClass and appends three configuration keys.
        /// Dictionary.Add throws if SettingClass already returned one of these keys.
        /// ActiveDirectoryIntegrated and AbilitiesLength are added even when absent from config, in
        /// which case their values are null.
        /// </summary>
        [MethodID(19)]
        [OperationContract]
        public Dictionary<string, string> GetSettings()
        {
            var result = SettingClass.GetSettings();

            result.Add("ActiveDirectoryIntegrated", ConfigurationManager.AppSettings["ActiveDirectoryIntegrated"]);

            var cultures = ConfigurationManager.AppSettings["Cultures"];
            // A missing Cultures entry falls back to "fa", so the client always receives a
            // non-null culture list.
            result.Add("Cultures", cultures == null ? "fa" : cultures);

            result.Add("AbilitiesLength", WebConfigurationManager.AppSettings["AbilitiesLength"]);

            return result;
        }

        /// <summary>
        /// Returns the wizard bytes held in the TimeSettings singleton without any token check.
        /// </summary>
        [MethodID(20)]
        [OperationContract]
        public byte[] GetWizardData()
        {
            return TimeSettings.Instance.LastWizardData;
        }

        /// <summary>
        /// Only the ApplicationStartDate key takes the transactional path. Every other key is
        /// written by SettingClass.UpdateSetting with a null transaction.
        /// </summary>
        [MethodID(21)]
        [OperationContract]
        public Result UpdateSetting(byte[] token, string key, string value)
        {
            return GlobalClass.RunWithCheck(userID =>
            {
                if (key == "ApplicationStartDate")
                {
                    var result = new Result();
                    // DateTime.Parse throws on an unparsable value, and .Value throws if no start
                    // date is stored. Both are raised inside the RunWithCheck lambda.
                    var newDate = DateTime.Parse(value).Date;
                    var oldDate = TimeSettings.Instance.ApplicationStartDate.Value.Date;

                    // The new date is accepted only if it is later than the stored start and not
                    // after today. For example, a new date three days after the stored start and
                    // before today goes through. A date equal to or earlier than the stored start,
                    // or one in the future, skips the write entirely and still reports success.
                    if (newDate <= DateTime.Today &&
                        newDate > oldDate)
                    {
                        var ad = new Setting.SettingDataSetTableAdapters.QueriesTableAdapter();
                        var cnn = ad.Connection;
                        try
                        {
                            cnn.Open();
                        }
                        catch (Exception ex)
                        {
                            // A failed Open leaves the connection closed, so the block below is
                            // skipped and this DBAccessProblem result is returned.
                            result.SetResultByException(Entity.DBAccessProblem, ex);
                        }

                        if (cnn.State == System.Data.ConnectionState.Open)
                        {
                            // Start-date processing and the setting write share this ReadCommitted
                            // transaction, so neither persists without the other.
                            var trn = cnn.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);

                            try
                            {
                                SettingClass.ProcessApplicationStartDate(newDate, trn);
                                result = SettingClass.UpdateSetting(key, value, userID, trn);

                                // The commit depends only on the UpdateSetting result. The value
                                // returned by ProcessApplicationStartDate is not inspected.
                                if (result.IsSucceeded)
                                    trn.Commit();
                                else
                                    trn.Rollback();
                            }
                            catch
                            {
                                // Any exception from either step rolls back both and reports
                                // Error_11. The exception itself is not logged on this path.
                                trn.Rollback();
                                result.ErrorType = ErrorType.Error_11;
                                result.IsSucceeded = false;
                            }
                            finally
                            {
                                // Closes the connection on every path once the transaction is
                                // finished.
                                cnn.Close();
                            }
                        }
                    }
                    else
                        result.IsSucceeded = true;

                    return result;
                }

                return SettingClass.UpdateSetting(key, value, userID, null);
            }, token, MethodBase.GetCurrentMethod(), true);
        }

        /// <summary>
        /// Stores binary wizard data as a Base64 string under the given key, through the same
        /// non-transactional setting write. Convert.ToBase64String throws if value is null.
        /// </summary>
        [MethodID(22)]
        [OperationContract]
        public Result UpdateWizardData(byte[] token, string key, byte[] value)
        {
            return GlobalClass.RunWithCheck(userID =>
            {
                var data = Convert.ToBase64String(value);

                return SettingClass.UpdateSetting(key, data, userID, null);
            }, token, MethodBase.GetCurrentMethod(), true);
        }

        /// <summary>
        /// Unlike UpdateSetting, the values map must contain ApplicationStartDate; otherwise the
        /// indexer throws KeyNotFoundException.
        /// </summary>
        [MethodID(23)]
        [OperationContract]
        public Result UpdateSettings(byte[] token, Dictionary<string, string> values)
        {
            return GlobalClass.RunWithCheck(userID =>
            {
                var newDate = DateTime.Parse(values["ApplicationStartDate"]).Date;
                var oldDate = TimeSettings.Instance.ApplicationStartDate.Value.Date;

                // Same date window as UpdateSetting. When the date falls outside it, execution
                // reaches the plain UpdateSettings call at the end rather than returning success,
                // so the other values are still saved.
                if (newDate <= DateTime.Today &&
                    newDate > oldDate)
                {
                    var ad = new Setting.SettingDataSetTableAdapters.QueriesTableAdapter();
                    var cnn = ad.Connection;
                    var result = new Result();
                    try
                    {
                        cnn.Open();
                    }
                    catch (Exception ex)
                    {
                        result.SetResultByException(Entity.DBAccessProblem, ex);
                    }

                    // An open failure returns the DBAccessProblem result set above, and no
                    // settings are written.
                    if (cnn.State != System.Data.ConnectionState.Open)
                        return result;

                    var trn = cnn.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);

                    try
                    {
                        SettingClass.ProcessApplicationStartDate(newDate, trn);

                        // Saves the whole map inside the same transaction used for start-date
                        // processing. Commit happens only if this save reports success.
                        result = SettingClass.UpdateSettings(values, userID, trn);

                        if (result.IsSucceeded)
                            trn.Commit();
                        else
                            trn.Rollback();
                    }
                    catch (Exception ex)
                    {
                        // This path logs the exception before rolling back, then reports Error_11
                        // like the single-setting path.
                        Minolin.Time.Framework.Result.Logger.AddLog("UpdateSettings :", ex);
                        trn.Rollback();
                        result.ErrorType = ErrorType.Error_11;
                        result.IsSucceeded = false;
                    }
                    finally
                    {
                        cnn.Close();
                    }

                    return result;
                }

                return SettingClass.UpdateSettings(values, userID, null);
            }, token, MethodBase.GetCurrentMethod(), true);
        }

        /// <summary>
        /// Resets every setting, with the caller's userID passed to SettingClass.
        /// </summary>
        [MethodID(24)]
        [OperationContract]
        public Result ResetSettings(byte[] token)
        {
            return GlobalClass.RunWithCheck(userID => SettingClass.ResetSettings(userID), token, MethodBase.GetCurrentMethod(), true);
        }

        /// <summary>
        /// Resets one setting by key, with the caller's userID passed to SettingClass.
        /// </summary>
        [MethodID(25)]
        [OperationContract]
        public Result ResetSetting(byte[] token, string key)
        {
            return GlobalClass.RunWithCheck(userID => SettingClass.ResetSetting(key, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        #endregion

        /// <summary>
        /// Takes no token. Logs the client's date next to the server's current day at High level,
        /// then returns SettingClass's verdict, which may be null.
        /// </summary>
        [MethodID(26)]
        [OperationContract]
        public DateTime? CheckSystemDate(DateTime datetime)
        {
            Result.Logger.AddLog(string.Format("Client Date:{0}   ----   Server Date:{1}", datetime, DateTime.Today), LoggingLevel.High);

            return SettingClass.CheckSystemDate(datetime);
        }

        #region Laws

        /// <summary>
        /// Calls GlobalClass directly without RunWithCheck, so the token plays no part in the
        /// result.
        /// </summary>
        [MethodID(27)]
        [OperationContract]
        public List<Law> GetDefaultLaws(byte[] token)
        {
            return GlobalClass.GetDefaultLaws();
        }

        [MethodID(28)]
        [OperationContract]
        public List<LawUnitType> GetLawUnitTypes(byte[] token)
        {
            return GlobalClass.RunWithCheck(userID => GlobalClass.GetLawUnitTypes(), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        /// <summary>
        /// Edits laws given as LawValue items, through the overload that takes no Entity kind.
        /// </summary>
        [MethodID(29)]
        [OperationContract]
        public Result EditLaws(byte[] token, List<LawValue> laws)
        {
            return GlobalClass.RunWithCheck(userID => GlobalClass.EditLaw(laws, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        /// <summary>
        /// The vacation and mission operations below share the same Add, Edit and Remove helpers.
        /// The Entity.Vacation or Entity.Mission argument selects which law set is changed.
        /// </summary>
        [MethodID(30)]
        [OperationContract]
        public Result AddVacationLaw(byte[] token, List<Law> laws)
        {
            return GlobalClass.RunWithCheck(userID => GlobalClass.AddLaw(laws, Entity.Vacation, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [MethodID(31)]
        [OperationContract]
        public Result EditVacationLaw(byte[] token, List<Law> laws)
        {
            return GlobalClass.RunWithCheck(userID => GlobalClass.EditLaw(laws, Entity.Vacation, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [MethodID(32)]
        [OperationContract]
        public Result RemoveVacationLaw(byte[] token, List<Law> laws)
        {
            return GlobalClass.RunWithCheck(userID => GlobalClass.RemoveLaw(laws, Entity.Vacation, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [MethodID(33)]
        [OperationContract]
        public Result AddMissionLaw(byte[] token, List<Law> laws)
        {
            return GlobalClass.RunWithCheck(userID => GlobalClass.AddLaw(laws, Entity.Mission, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [MethodID(34)]
        [OperationContract]
        public Result EditMissionLaw(byte[] token, List<Law> laws)
        {
            return GlobalClass.RunWithCheck(userID => GlobalClass.EditLaw(laws, Entity.Mission, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [MethodID(35)]
        [OperationContract]
        public Result RemoveMissionLaw(byte[] token, List<Law> laws)
        {
            return GlobalClass.RunWithCheck(userID => GlobalClass.RemoveLaw(laws, Entity.Mission, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        #endregion

        #region EmploymentTypes

        /// <summary>
        /// Returns the employment types list from RunWithCheck's Item1.
        /// </summary>
        [MethodID(36)]
        [OperationContract]
        public List<EmploymentType> GetEmloymentTypes(byte[] token)
        {
            return GlobalClass.RunWithCheck(userID => GlobalClass.GetEmloymentTypes(), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        /// <summary>
        /// Returns per-type usage counts from GlobalClass.
        /// </summary>
        [MethodID(37)]
        [OperationContract]
        public List<EmploymentTypeUsedCount> GetEmploymentTypesUsedCount(byte[] token)
        {
            return GlobalClass.RunWithCheck(userID => GlobalClass.GetEmploymentTypesUsedCount(), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [MethodID(38)]
        [OperationContract]
        public Result AddEmploymentType(byte[] token, string employmentTypeName)
        {
            return GlobalClass.RunWithCheck(userID => GlobalClass.AddEmploymentType(employmentTypeName, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [MethodID(39)]
        [OperationContract]
        public Result EditEmploymentType(byte[] token, EmploymentType employmentType)
        {
            return GlobalClass.RunWithCheck(userID => GlobalClass.UpdateEmploymentType(employmentType, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        /// <summary>
        /// Employment and holiday types are identified by a byte ID. Cities, provinces and
        /// countries use int IDs, except GetProvincesByCountryID, which takes a byte.
        /// </summary>
        [MethodID(40)]
        [OperationContract]
        public Result RemoveEmploymentType(byte[] token, byte employmentTypeID)
        {
            return GlobalClass.RunWithCheck(userID => GlobalClass.DeleteEmploymentType(employmentTypeID, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        #endregion

        #region HolidayTypes

        [MethodID(41)]
        [OperationContract]
        public List<HolidayType> GetHolidayTypes(byte[] token)
        {
            return GlobalClass.RunWithCheck(userID => GlobalClass.GetHolidayTypes(), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [MethodID(42)]
        [OperationContract]
        public Result AddHolidayType(byte[] token, HolidayType holidayType)
        {
            return GlobalClass.RunWithCheck(userID => GlobalClass.AddHolidayType(holidayType, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [MethodID(43)]
        [OperationContract]
        public Result EditHolidayType(byte[] token, HolidayType holidayType)
        {
            return GlobalClass.RunWithCheck(userID => GlobalClass.UpdateHolidayType(holidayType, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [MethodID(44)]
        [OperationContract]
        public Result RemoveHolidayType(byte[] token, byte holidayTypeID)
        {
            return GlobalClass.RunWithCheck(userID => GlobalClass.DeleteHolidayType(holidayTypeID, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        #endregion

        #region CityAndProvince

        /// <summary>
        /// Returns the cities of one province.
        /// </summary>
        [MethodID(45)]
        [OperationContract]
        public List<City> GetCitiesByProvince(byte[] token, int provinceID)
        {
            return GlobalClass.RunWithCheck(userID => GlobalClass.GetCitiesByProvince(provinceID), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [MethodID(46)]
        [OperationContract]
        public Result AddCity(byte[] token, City city)
        {
            return GlobalClass.RunWithCheck(userID => GlobalClass.AddCity(city, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [MethodID(47)]
        [OperationContract]
        public Result EditCity(byte[] token, City city)
        {
            return GlobalClass.RunWithCheck(userID => GlobalClass.UpdateCity(city, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [MethodID(48)]
        [OperationContract]
        public Result RemoveCity(byte[] token, int cityID)
        {
            return GlobalClass.RunWithCheck(userID => GlobalClass.DeleteCity(cityID, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        /// <summary>
        /// Returns the provinces of one country.
        /// </summary>
        [MethodID(49)]
        [OperationContract]
        public List<Province> GetProvincesByCountryID(byte[] token, byte countryID)
        {
            return GlobalClass.RunWithCheck(userID => GlobalClass.GetProvincesByCountryID(countryID), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [MethodID(50)]
        [OperationContract]
        public Result AddProvince(byte[] token, Province province)
        {
            return GlobalClass.RunWithCheck(userID => GlobalClass.AddProvince(province, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [MethodID(51)]
        [OperationContract]
        public Result EditProvince(byte[] token, Province province)
        {
            return GlobalClass.RunWithCheck(userID => GlobalClass.UpdateProvince(province, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [MethodID(52)]
        [OperationContract]
        public Result RemoveProvince(byte[] token, int provinceID)
        {
            return GlobalClass.RunWithCheck(userID => GlobalClass.DeleteProvince(provinceID, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        #endregion

        #region Country

        /// <summary>
        /// Returns the countries list from RunWithCheck's Item1.
        /// </summary>
        [MethodID(53)]
        [OperationContract]
        public List<Country> GetCountries(byte[] token)
        {
            return GlobalClass.RunWithCheck(userID => GlobalClass.GetCountries(), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [MethodID(54)]
        [OperationContract]
        public Result AddCountry(byte[] token, Country country)
        {
            return GlobalClass.RunWithCheck(userID => GlobalClass.AddCountry(country, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [MethodID(55)]
        [OperationContract]
        public Result UpdateCountry(byte[] token, Country country)
        {
            return GlobalClass.RunWithCheck(userID => GlobalClass.UpdateCountry(country, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [MethodID(56)]
        [OperationContract]
        public Result DeleteCountry(byte[] token, int countryID)
        {
            return GlobalClass.RunWithCheck(userID => GlobalClass.DeleteCountry(countryID, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        #endregion

        #region worktype

        /// <summary>
        /// Returns the work types list from RunWithCheck's Item1.
        /// </summary>
        [MethodID(57)]
        [OperationContract]
        public List<WorkType> GetWorkTypes(byte[] token)
        {
            return GlobalClass.RunWithCheck(userID => GlobalClass.GetWorkTypes(), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        #endregion

        /// <summary>
        /// The explicit Func&lt;int, Result&gt; is needed because a lambda that only returns null
        /// gives the compiler no return type to infer. The null result and RunWithCheck's return
        /// value are both discarded, so the client gets no success or failure signal.
        /// </summary>
        [MethodID(58)]
        [OperationContract]
        public void UpdateLocalData(byte[] token, int localSettings)
        {
            GlobalClass.RunWithCheck(new Func<int, Result>(userID =>
            {
                UserUtil.UpdateLocalData(userID, localSettings);
                return null;
            }), token, MethodBase.GetCurrentMethod(), true);
        }

        #region PersonCode

        /// <summary>
        /// Returns a nullable bool from Item1, so the client sees three states: greater, not
        /// greater, or null.
        /// </summary>
        [MethodID(59)]
        [OperationContract]
        public bool? IsPersonelCodeLengthGreaterThanParam(byte[] token, int length)
        {
            var result = GlobalClass.RunWithCheck(userID => UserUtil.IsPersonelCodeLengthGreaterThanParam(length), token, MethodBase.GetCurrentMethod(), true);
            return result.Item1;
        }

        #endregion

        #region DataConfig

        /// <summary>
        /// Returns UserUtil's answer for whether the database server is local.
        /// </summary>
        [MethodID(60)]
        [OperationContract]
        public bool IsLocalSqlServer(byte[] token)
        {
            return GlobalClass.RunWithCheck(userID => UserUtil.IsLocalSqlServer(), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        #endregion

        #region Licensing

        /// <summary>
        /// Takes no token. The three out parameters are sent back to the client alongside the
        /// return value.
        /// </summary>
        [MethodID(61)]
        [OperationContract]
        public bool GetProductAbilityLimitation(out bool[] abilities, out Dictionary<string, uint> limitations, out string serial)
        {
            // If either shared licensing value is missing, all outputs are null and false is
            // returned, so the client can tell "not loaded" apart from real data.
            if (GlobalData.ProductAbilities == null || GlobalData.ProductLimitations == null)
            {
                abilities = null;
                limitations = null;
                serial = null;

                return false;
            }

            // The serial is read only on the success path, after both shared values have been
            // confirmed non-null.
            serial = Global.GetSerialNoOne();


            abilities = GlobalData.ProductAbilities;
            limitations = GlobalData.ProductLimitations;

            return true;
        }

        #endregion

        #region Licensing

        /// <summary>
        /// Takes no token. Calls Global.GetAbilityLimitation so that later reads see current
        /// licensing data.
        /// </summary>
        [MethodID(62)]
        [OperationContract]
        public void RefreshAbilityLimitation()
        {
            Global.GetAbilityLimitation();
        }

        #endregion Licensing

        /// <summary>
        /// Has no MethodID attribute. The month is computed for the userID argument, not for the
        /// token's user, which is named userIDD and ignored.
        /// </summary>
        [OperationContract]
        public Result GetUserMonth(byte[] token, int userID, DateTime d)
        {
            Result result;
            try
            {
                result = GlobalClass.RunWithCheck(userIDD =>
                                                  {
                                                      DateTime startDate, endDate;
                                                      // The third argument is passed as null. The start
                                                      // and end dates come back through the out
                                                      // parameters.
                                                      UserUtil.GetCurrentMonthByUserID(userID, d, null, out startDate, out endDate);

                                                      // Packs both bounds into Value as "start;end" using
                                                      // DateTime.ToString, so the text depends on the
                                                      // server's culture.
                                                      return new Result
                                                             {
                                                                 IsSucceeded = true,
                                                                 Value = string.Format("{0};{1}", startDate.ToString(), endDate.ToString()),
                                                             };
                                                  }, token, MethodBase.GetCurrentMethod(), true);
            }
            catch (Exception)
            {
                // Any exception, from the token check or from computing the month, is reported to
                // the client as CurrentMonthStartNotSet.
                result = new Result
                         {
                             IsSucceeded = false,
                             ErrorType = ErrorType.CurrentMonthStartNotSet,
                         };
            }

            return result;
        }

        /// <summary>
        /// Takes no token and has no MethodID. Returns a newly generated captcha from
        /// CaptchaCreator.
        /// </summary>
        [OperationContract]
        public CaptchaImage GetCaptcha()
        {
            return CaptchaCreator.GenerateCaptcha();
        }    
       
    }
}
