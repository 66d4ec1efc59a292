/*
 * Writes data-contract objects of one side and reads them as the other side's type, checking that
 * member names, namespaces and enum values agree between the client references and the server
 * libraries. Read parses an XML string into a client type. RoundTrip takes an object of one side
 * and returns its type argument; both come from DataContractTests through the static using. Each
 * test covers one service reference, with directions that vary: server to client where the client
 * reads answers, client to server where it sends requests. Enum members cross by name, which the
 * error test checks over every value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using Client = Minolin.Time.Silverlight.General;
using static Minolin.SilverlightGeneral.Tests.DataContractTests;

namespace Minolin.SilverlightGeneral.Tests
{
    // The references' data types where they had drifted from the Time site's (102) own:
    // each server object read as the client's type and sent back as the server's.
    public class ServerContractTests
    {
        /// <summary>
        /// The XML carries the site's namespace, so a client CaptchaImage declared under a
        /// different namespace would not match its root element and the read would fail.
        /// </summary>
        [Fact]
        public void GeneralServiceCaptchaAndBaseListsReadAsTheSiteWritesThem()
        {
            // The site's CaptchaImage (102), as its data contract puts it on the wire.
            var captcha = Read<Client.GeneralServiceReference.CaptchaImage>("<CaptchaImage xmlns=\"http://schemas.datacontract.org/2004/07/Minolin.Time.Silverlight.Web\"><ID>5</ID><Image>iVA=</Image></CaptchaImage>");
            Assert.Equal(5, captcha.ID);
            // Image crosses as base64 text and must read back as exactly these two bytes.
            Assert.Equal(new byte[] { 0x89, 0x50 }, captcha.Image);

            // ProvinceID is checked as well as the name, because a member the client type lacked
            // would silently read as 0.
            var cities = RoundTrip<List<Client.GeneralServiceReference.City>>(new List<Minolin.Time.General.City> { new Minolin.Time.General.City { CityID = 3, ProvinceID = 2, CityName = "Tabriz" } });
            Assert.Equal("Tabriz", cities.Single().CityName);
            Assert.Equal(2, cities.Single().ProvinceID);
            var holiday = RoundTrip<Client.GeneralServiceReference.HolidayType>(new Minolin.Time.General.HolidayType { HolidayTypeID = 4, HolidayTypeName = "Official", Color = "Red" });
            Assert.Equal("Official", holiday.HolidayTypeName);

            // This check runs the other way: a client LawValue is written and the server's
            // LawValue is read.
            var laws = RoundTrip<List<Minolin.Time.General.LawValue>>(new List<Client.GeneralServiceReference.LawValue> { new Client.GeneralServiceReference.LawValue { LawID = 12, DefaultValue = "08:00" } });
            Assert.Equal("08:00", laws.Single().DefaultValue);

            // ErrorType crosses by member name, so the client enum needs a member named like the
            // server's.
            var result = RoundTrip<Client.GeneralServiceReference.Result>(new Minolin.Time.Framework.Result { ErrorType = Minolin.Time.Framework.ErrorType.CurrentMonthStartNotSet });
            Assert.Equal(Client.GeneralServiceReference.ErrorType.CurrentMonthStartNotSet, result.ErrorType);
        }

        [Fact]
        public void TrafficServiceTrafficAndShiftItemsCarryEveryServerMember()
        {
            // Every member is set so that each assert below can catch a member the server type
            // lacks or names differently.
            var traffic = new Client.TrafficServiceReference.Traffic { UserID = 8, DeviceID = 2, Date = new DateTime(2026, 3, 1, 8, 0, 0), TrafficTypeID = 1, TrafficTypeCode = 15, Image = new byte[] { 1, 2 } };
            var server = RoundTrip<Minolin.Time.Traffic.Traffic>(traffic);
            Assert.Equal(8, server.UserID);
            Assert.Equal(2, server.DeviceID);
            // The server member is a short, so the expected value is cast to compare like with
            // like.
            Assert.Equal((short)15, server.TrafficTypeCode);
            Assert.Equal(new byte[] { 1, 2 }, server.Image);
            Assert.Equal(new DateTime(2026, 3, 1, 8, 0, 0), server.Date);

            // From server to client, the nested lists must read into the client's own item types,
            // not just the outer shell.
            var item = RoundTrip<Client.TrafficServiceReference.TrafficShiftItem>(new Minolin.Time.Traffic.TrafficShiftItem
            {
                WorkItems = new List<Minolin.Time.Traffic.TrafficWorkItem> { new Minolin.Time.Traffic.TrafficWorkItem { ItemID = 6, WorkTypeID = 1 } },
                Traffics = new List<Minolin.Time.Traffic.TrafficInfo> { new Minolin.Time.Traffic.TrafficInfo { StartTypeID = 1, TrafficTypeID = 3 } }
            });
            Assert.Equal(6, item.WorkItems.Single().ItemID);
            // On the client, TrafficTypeID is a byte.
            Assert.Equal((byte)3, item.Traffics.Single().TrafficTypeID);
        }

        [Fact]
        public void RequestServiceReadsTheEmptyTokenAnswerAndThePunchKinds()
        {
            // The member name is spelled the same on both sides; the client enum must keep that
            // exact spelling for the value to read.
            var result = RoundTrip<Client.RequestServiceReference.Result>(new Minolin.Time.Framework.Result { ErrorType = Minolin.Time.Framework.ErrorType.AuthotorizationFailed });
            Assert.Equal(Client.RequestServiceReference.ErrorType.AuthotorizationFailed, result.ErrorType);

            var info = RoundTrip<Client.RequestServiceReference.TrafficInfo>(new Minolin.Time.Traffic.TrafficInfo { TrafficTypeID = 2, IsValidTraffic = true });
            Assert.Equal((byte)2, info.TrafficTypeID);
            Assert.True(info.IsValidTraffic);
        }

        [Fact]
        public void LogInServiceReadsTheDatabaseErrorAndABreakPunch()
        {
            var result = RoundTrip<Client.LogInServiceReference.Result>(new Minolin.Time.Framework.Result { ErrorType = Minolin.Time.Framework.ErrorType.DBError });
            Assert.Equal(Client.LogInServiceReference.ErrorType.DBError, result.ErrorType);

            // The element text is the server enum member's name from ToString, so the client enum
            // must have a member of that name.
            var data = Read<Client.LogInServiceReference.TrafficCallbackData>("<TrafficCallbackData xmlns=\"http://schemas.datacontract.org/2004/07/Minolin.Time.Silverlight.Web.Web_Services\"><TrafficType>" + Minolin.Time.Device.Service.TrafficType.Break + "</TrafficType></TrafficCallbackData>");
            Assert.Equal(Client.LogInServiceReference.TrafficType.Break, data.TrafficType);
        }

        // 089's sign-in and the screens name an error by the client's ClientErrorType and show its
        // 104 text (MainPage.uxBusyIndicator_OnHiding, ResourceManager.GetString(error.ToString())).
        [Fact]
        public void EveryServerErrorReadsAsTheClientErrorOfItsNameWithAText()
        {
            // Each server error is sent and read through the UserService reference's Result, then
            // cast to ClientErrorType by number. Comparing names checks both that the reference
            // reads every name and that ClientErrorType gives the same number the same name.
            foreach (Minolin.Time.Framework.ErrorType error in Enum.GetValues(typeof(Minolin.Time.Framework.ErrorType)))
            {
                var result = RoundTrip<Client.UserServiceReference.Result>(new Minolin.Time.Framework.Result { ErrorType = error });
                Assert.Equal(error.ToString(), ((Client.ClientErrorType)result.ErrorType).ToString());
            }
            // Every ClientErrorType name needs a non-empty text in the resource, looked up in the
            // thread's current UI culture.
            foreach (Client.ClientErrorType error in Enum.GetValues(typeof(Client.ClientErrorType)))
                Assert.False(string.IsNullOrEmpty(Minolin.Time.TextResource.Resources.ResourceManager.GetString(error.ToString())), error.ToString());
        }

        [Fact]
        public void ShiftServiceSendsTheIrregularRosterDays()
        {
            // From client to server, the date and the true Status must arrive unchanged.
            var days = RoundTrip<List<Minolin.Time.Shift.Irregular>>(new List<Client.ShiftServiceReference.Irregular> { new Client.ShiftServiceReference.Irregular { ID = 4, Date = new DateTime(2026, 3, 2), LawID = 31, Status = true } });
            var day = days.Single();
            Assert.Equal(4, day.ID);
            Assert.Equal(new DateTime(2026, 3, 2), day.Date);
            Assert.Equal(31, day.LawID);
            Assert.True(day.Status);
        }

        [Fact]
        public void UserServiceSummariesAndEmploymentsCarryTheirDates()
        {
            // 094's Process screen reads the summary's end date; 101's group tab the employment's person and status.
            var summary = RoundTrip<Client.UserServiceReference.UserSummary>(new Minolin.Time.User.UserSummary { UserID = 9, RoleID = 2, IsLeaf = true, EmploymentEndDate = new DateTime(2030, 1, 1) });
            Assert.Equal((byte)2, summary.RoleID);
            Assert.True(summary.IsLeaf);
            // On the client, EmploymentEndDate is nullable, hence Value.
            Assert.Equal(new DateTime(2030, 1, 1), summary.EmploymentEndDate.Value);

            var employment = RoundTrip<Client.UserServiceReference.UserEmployment>(new Minolin.Time.User.UserEmployment { UserID = 9, EmploymentStatusID = 1, FirstName = "Ali", LastName = "Rad", OfficeID = 3, PersonelCode = "0042", EndDate = new DateTime(2025, 6, 1) });
            Assert.Equal((byte)1, employment.EmploymentStatusID);
            // Joining the four members into one string lets a single assert cover them all.
            Assert.Equal("Ali Rad 3 0042", employment.FirstName + " " + employment.LastName + " " + employment.OfficeID + " " + employment.PersonelCode);
            Assert.Equal(new DateTime(2025, 6, 1), employment.EndDate);
        }

        [Fact]
        public void UserServiceTakesTheImportStatusAndGivesTheSavedToolbar()
        {
            // 101's import sends status 2 (Pending); 089 reads the toolbar back from the profile.
            var user = RoundTrip<Minolin.Time.User.User>(new Client.UserServiceReference.User { PersonelCode = "0042", UserStatusID = 2, ZoneID = 4, OldWorkGroupID = 6 });
            // On the server, UserStatusID is a byte; status 2 from the client must arrive as 2.
            Assert.Equal((byte)2, user.UserStatusID);
            Assert.Equal("0042", user.PersonelCode);
            Assert.Equal(4, user.ZoneID);
            Assert.Equal(6, user.OldWorkGroupID);

            // 097's request screens read the position and delegation, 101's law window the shift type.
            var profile = RoundTrip<Client.UserServiceReference.UserProfile>(new Minolin.Time.User.UserProfile { UserID = 9, UserStatusID = 1, LocalSettings = "12", IsRootPosition = true, IsAutoRefer = false, ShiftTypeID = 3 });
            Assert.Equal("12", profile.LocalSettings);
            Assert.Equal((byte)1, profile.UserStatusID);
            Assert.True(profile.IsRootPosition);
            // IsAutoRefer is nullable on the client, and false must arrive as false, not as null.
            Assert.False(profile.IsAutoRefer.Value);
            Assert.Equal((byte)3, profile.ShiftTypeID);
        }

        [Fact]
        public void ReportServiceSendsDateAndTimeConditions()
        {
            // From client to server, both condition types are sent, and each must reach the server
            // enum under the same name.
            var condition = RoundTrip<Minolin.Time.Report.ReportCondition>(new Client.ReportServiceReference.ReportCondition { OutputID = 3, Type = Client.ReportServiceReference.ConditionType.Date });
            Assert.Equal(Minolin.Time.Report.ConditionType.Date, condition.Type);
            // A second condition with only Type set checks Time on its own.
            Assert.Equal(Minolin.Time.Report.ConditionType.Time, RoundTrip<Minolin.Time.Report.ReportCondition>(new Client.ReportServiceReference.ReportCondition { Type = Client.ReportServiceReference.ConditionType.Time }).Type);
            Assert.Equal(3, condition.OutputID);
        }
    }
}
