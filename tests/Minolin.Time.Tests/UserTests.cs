/*
 * Runs UserClass.GetDuplicates against a two-row UserInfo table built in memory, one active user
 * and one deleted, and checks that SingIn refuses the built-in administrator when no password is
 * given. The duplicate check compares personnel code, user name and national code. It returns one
 * failed result per match, each naming the other user's ID.
 */
using System.Linq;
using Minolin.Time.Framework;
using Minolin.Time.User;
using Xunit;

namespace Minolin.Time.Tests
{
    /// <summary>
    /// 114 UserClass: the identity check AddUser and EditUser run on the records SQL Server
    /// returns, here rows built in memory.
    /// </summary>
    public class UserTests
    {
        /// <summary>
        /// User 3 is active and holds 000042 and sara; user 4 is deleted and holds 0012345678, with
        /// no user name set.
        /// </summary>
        private static UserDataSet.UserInfoDataTable Others()
        {
            var table = new UserDataSet.UserInfoDataTable();
            var active = table.NewTypedRow();
            active["UserID"] = 3;
            active["PersonelCode"] = "000042";
            active["UserName"] = "sara";
            active["IsDeleted"] = false;
            table.Rows.Add(active);
            var deleted = table.NewTypedRow();
            deleted["UserID"] = 4;
            deleted["PersonelCode"] = "000050";
            deleted["NationalCode"] = "0012345678";
            deleted["IsDeleted"] = true;
            table.Rows.Add(deleted);
            return table;
        }

        [Fact]
        public void EachIdentityHeldElsewhereGivesItsOwnResult()
        {
            var user = new User.User { PersonelCode = "000042", UserName = "sara", NationalCode = "0012345678" };

            var results = UserClass.GetDuplicates(user, Others());

            Assert.Equal(new[] { ErrorType.UserDuplicatedWithPersonelCode, ErrorType.UserDuplicatedWithUserName, ErrorType.DeletedUserDuplicatedWithNationalCode },
                results.Select(n => n.ErrorType).ToArray());
            // Value carries the matching row's UserID as a string: 3 for both identities held by
            // the active user, 4 for the one held by the deleted user.
            Assert.Equal(new[] { "3", "3", "4" }, results.Select(n => n.Value).ToArray());
            Assert.All(results, n => Assert.False(n.IsSucceeded));
        }

        [Fact]
        public void BuiltInAdministratorWithoutAPasswordIsRefusedBeforeAnyDatabaseRead()
        {
            var result = UserClass.SingIn("Admin", null, "127.0.0.1");

            Assert.False(result.IsSucceeded);
            Assert.Equal(ErrorType.UsernameOrPassIsWrong, result.ErrorType);
        }

        [Fact]
        public void EmptyUserNameMatchesNobody()
        {
            // Neither row holds 000099, and the null user name and empty national code are
            // expected to match nothing, even though row 3 has a user name and row 4 a national
            // code.
            var user = new User.User { PersonelCode = "000099", UserName = null, NationalCode = "" };

            Assert.Empty(UserClass.GetDuplicates(user, Others()));
        }
    }
}
