/*
 * Sends a server WorkGroup with a nested law profile to the client's WorkGroup type and back
 * again, checking that both hops keep the members the screens use. The first RoundTrip checks what
 * the client reads. Then two client fields are changed, and a second RoundTrip confirms that the
 * server reads the edits along with the members left alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using Client = Minolin.Time.Silverlight.General.WorkGroupServiceReference;
using Server = Minolin.Time.WorkGroup;

namespace Minolin.SilverlightGeneral.Tests
{
    // The WorkGroup reference's data types against the work group library's own (107).
    public class WorkGroupContractTests
    {
        [Fact]
        public void WorkGroupWithItsLawProfileRoundTripsAgainstTheServersWorkGroup()
        {
            // CalendarID and CalendarStartDate are null so the test can check that an absent value
            // stays null on the client rather than becoming 0.
            var server = new Server.WorkGroup
            {
                WorkGroupID = 7, WorkGroupName = "Night", Description = "Gate crew", OrganizationID = 2, Status = true, ShiftTypeID = 1,
                CalendarID = null, CalendarStartDate = null, ProfileStartDate = new DateTime(2026, 3, 21),
                Profile = new Minolin.Time.General.LawProfile
                {
                    ProfileID = 3, StartDate = new DateTime(2026, 3, 21),
                    Laws = new List<Minolin.Time.General.LawData> { new Minolin.Time.General.LawData { LawID = 12, CurrentValue = "08:00" } }
                }
            };

            var client = DataContractTests.RoundTrip<Client.WorkGroup>(server);
            Assert.Equal(7, client.WorkGroupID);
            Assert.Equal("Night", client.WorkGroupName);
            Assert.Null(client.CalendarID);
            Assert.Equal((byte)2, client.OrganizationID);
            Assert.Equal((byte)1, client.ShiftTypeID);
            Assert.True(client.Status);
            Assert.Equal(new DateTime(2026, 3, 21), client.ProfileStartDate);
            Assert.Equal(3, client.Profile.ProfileID);
            Assert.Equal("08:00", client.Profile.Laws.Single().CurrentValue);

            // CalendarID goes from null to 4, checking that the client can send a value the server
            // first gave as null.
            client.WorkGroupName = "Late";
            client.CalendarID = 4;
            var back = DataContractTests.RoundTrip<Server.WorkGroup>(client);
            Assert.Equal("Late", back.WorkGroupName);
            Assert.Equal(4, back.CalendarID);
            Assert.Equal(new DateTime(2026, 3, 21), back.ProfileStartDate);
            Assert.True(back.Status);
            Assert.Equal(12, back.Profile.Laws.Single().LawID);
        }
    }
}
