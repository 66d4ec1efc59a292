using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Minolin.Time.Silverlight.General.OrganizationServiceReference;
using Minolin.Time.Silverlight.User;
using Xunit;

namespace Minolin.SilverlightScreens2.Tests
{
    // 101: the user import wizard's state is saved as the server's last wizard data and read back
    // by the file step (users with their assignments, organization, authentication type).
    // ImportExtend is what the wizard saves.
    public class UserImportTests
    {
        [Fact]
        public void SavedWizardDataReadsBackWithUsersAndOrganization()
        {
            var import = new ImportExtend
            {
                SelectedOrganization = new Organization { OrganizationID = 3, OrganizationName = "Org" },
                AuthenticationTypeID = 2,
                FilePath = "users.txt",
            };
            import.Users.Add(new ImportUser { PersonelCode = "000042", FirstName = "A", EmploymentStartDate = new DateTime(2020, 1, 1), BirthDate = null, IsSelected = true, WorkGroupID = 7, StatusID = 3 });

            // Written and read the way GlobalClass.Serialize/Deserialize do (DataContractSerializer).
            var serializer = new DataContractSerializer(typeof(ImportExtend));
            ImportExtend read;
            using (var ms = new MemoryStream())
            {
                serializer.WriteObject(ms, import);
                ms.Position = 0;
                read = (ImportExtend)serializer.ReadObject(ms);
            }

            Assert.Equal(3, read.SelectedOrganization.OrganizationID);
            Assert.Equal(2, read.AuthenticationTypeID);
            var user = read.Users.Single();
            Assert.Equal("000042", user.PersonelCode);
            Assert.Equal(new DateTime(2020, 1, 1), user.EmploymentStartDate);
            Assert.True(user.IsSelected);
            Assert.Equal(7, user.WorkGroupID);
            Assert.Equal(3, user.StatusID);
        }

        // 101's employment window offers the actions of its OK handler from 104's lists, found
        // through 089's Resource attribute; the user window refuses the built-in account names.
        [Fact]
        public void EmploymentActionsAndReservedUserNamesComeFromTheTextResource()
        {
            // ResourceUtility.GetType reads the named class's static properties as WPF's type resolver finds it (not on Mono).
            var resources = typeof(Minolin.Time.TextResource.Resources);
            Assert.Equal(resources.FullName, Solmevel.Silverlight.Markup.ResourceUtility.GetAssemblyLevelResource(typeof(Minolin.Time.Silverlight.MenuItemCollectionClass)));
            Func<string, string[]> list = name => ((string)resources.GetProperty(name).GetValue(null, null)).Split('/');
            Assert.Equal(new[] { "Edit employment", "Remove employment", "Suspend employment", "End cooperation" }, list("EmploymentActionActive"));
            Assert.Equal(2, list("EmploymentActionEnded").Length);
            Assert.Equal(3, list("EmploymentActionSuspended").Length);
            Assert.Contains("Admin", list("InvalidUserNames"));
            // 093's announcement editor numbers its types from 2: work groups, offices, organizations, everyone.
            Assert.Equal(4, list("AnnouncementTypes").Length);
        }
    }
}
