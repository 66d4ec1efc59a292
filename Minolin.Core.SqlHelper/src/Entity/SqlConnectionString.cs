/*
 * Holds the parts of a SQL Server connection string. Refresh pulls the server, database, Windows
 * authentication flag, user and password out of a string with one regex and overwrites only the
 * parts it finds. ToString rebuilds a string from the properties, optionally without the password,
 * and IsComplete reports whether enough is set to connect.
 */
using System.Text.RegularExpressions;

namespace Minolin.Core.SqlHelper.Entity
{
    public class SqlConnectionString
    {
        public SqlConnectionString()
        {
            ServerName = null;
            Database = null;
            User = null;
            Password = null;
        }
        public SqlConnectionString(string connectionstring) : this()
        {
            Refresh(connectionstring);
        }
        /// <summary>
        /// Keys are tried in a fixed order and each is optional. User ID is captured only when
        /// followed by a semicolon, Integrated Security only when set to True, and Connect Timeout
        /// not at all.
        /// </summary>
        private Regex prvSCSplitRegex = new Regex(@"(Data Source\s*=\s*(?<SN>[^;]+);?)?(Initial Catalog\s*=\s*(?<DB>[^;]+);?)?(Integrated Security\s*=\s*(?<IS>True);?)?(User ID\s*=\s*(?<U>[^;]+);)?(Password\s*=\s*(?<PS>[^;]+);?)?", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

        public string ServerName { get; set; }

        public string Database { get; set; }
        public bool IsWindowsAuthentication { get; set; }

        public string User { get; set; }

        public string Password { get; set; }

        public int? TimeOut { get; set; }
        public bool IsComplete
        {
            get
            {
                // Needs a server, plus either Windows authentication or both a user and a
                // password.
                return !string.IsNullOrEmpty(ServerName) && (IsWindowsAuthentication || (!IsWindowsAuthentication && !string.IsNullOrEmpty(User) && !string.IsNullOrEmpty(Password)));
            }
        }
        public override string ToString()
        {
            // For server srv, database db and Windows authentication, this yields "Data
            // Source=srv;Initial Catalog=db;Persist Security Info=True;Integrated Security=True;".
            return "Data Source=" + ServerName + ";" +
                (!string.IsNullOrEmpty(Database) ? ("Initial Catalog=" + Database + ";") : "")
                + "Persist Security Info=True;" +
                        (TimeOut.HasValue ? $"Connect Timeout={TimeOut};" : "") +
                        (IsWindowsAuthentication ? ("Integrated Security=True;") : "") +
                        (!IsWindowsAuthentication ? "User ID=" + User + ";" : "") +
                        (!IsWindowsAuthentication ? "Password=" + Password : "");
        }

        /// <summary>
        /// Same as ToString(), except that withoutPass true drops the Password part.
        /// </summary>
        public string ToString(bool withoutPass)
        {
            return "Data Source=" + ServerName + ";" +
                (!string.IsNullOrEmpty(Database) ? ("Initial Catalog=" + Database + ";") : "")
                + "Persist Security Info=True;" +
                        (TimeOut.HasValue ? $"Connect Timeout={TimeOut};" : "") +
                        (IsWindowsAuthentication ? ("Integrated Security=True;") : "") +
                        (!IsWindowsAuthentication ? "User ID=" + User + ";" : "") +
                        (!IsWindowsAuthentication && !withoutPass ? "Password=" + Password : "");
        }
        public void Refresh(string connectionstring)
        {
            // Because every group is optional, the regex also yields empty matches where no key
            // starts; those are skipped, and keys that sit next to each other in regex order
            // arrive in one match.
            var match = prvSCSplitRegex.Matches(connectionstring);
            foreach (Match item in match)
            {
                if (item.Length > 0)
                {
                    if (!string.IsNullOrEmpty(item.Groups["SN"]?.Value))
                    {
                        ServerName = item.Groups["SN"]?.Value;
                    }
                    if (!string.IsNullOrEmpty(item.Groups["DB"]?.Value))
                    {
                        Database = item.Groups["DB"]?.Value;
                    }
                    if (!string.IsNullOrEmpty(item.Groups["IS"]?.Value))
                    {
                        bool ns = true;
                        // The group can only hold True in any case, so this only ever sets true,
                        // and an earlier true is never reset here.
                        if (bool.TryParse(item.Groups["IS"].Value, out ns))
                        {
                            IsWindowsAuthentication = ns;
                        }
                    }
                    if (!string.IsNullOrEmpty(item.Groups["U"]?.Value))
                    {
                        User = item.Groups["U"]?.Value;
                    }
                    if (!string.IsNullOrEmpty(item.Groups["PS"]?.Value))
                    {
                        Password = item.Groups["PS"]?.Value;
                    }
                }
            }
        }
    }
}
