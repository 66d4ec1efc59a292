/*
 * Holds the SQL Server connection settings edited in the UI and turns them into a connection
 * string. The constructor fills in a default server, login, database and in-process flag.
 * GetConnectionString reads the current values on each call, so later edits apply to the next
 * string it builds. DatabaseServer describes one server instance and formats it for display and
 * for entry as a server name.
 */
using Solmevel;
using Solmevel.Presentation;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows;

namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    /// Links each picked name to the list it is chosen from: TableName with TableNames, and
    /// DatabaseName with Databases.
    /// </summary>
    [Dependency("TableName", "TableNames")]
    [Dependency("DatabaseName", "Databases")]
    public class SqlControleViewModel : PresentationEntity
    {
        /// <summary>
        /// Starts with SQL authentication, using a stored login rather than the Windows account,
        /// and with IsNotInProcess set to true.
        /// </summary>
        public SqlControleViewModel() : base()
        {
            ServerName = "sqlserver.example";
            IsWindowsAuthentication = false;
            UserName = "deviceuser";
            DatabasePassword = "<database-password>";
            IsNotInProcess = true;
            DatabaseName = "PalizdeviceConsole";
        }

        public List<DatabaseServer> Servers
        {
            get { return GetValue<List<DatabaseServer>>(); }
            set { SetValue(value); }
        }


        public string ServerName
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string[] Databases
        {
            get { return GetValue<string[]>(); }
            set { SetValue(value); }
        }

        public string[] TableNames
        {
            get { return GetValue<string[]>(); }
            set { SetValue(value); }
        }


        public string DatabaseName
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string TableName
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public bool IsWindowsAuthentication
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        public string UserName
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string DatabasePassword
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }


        /// <summary>
        /// With forMetadata true, no InitialCatalog is set, so the connection opens in the login's
        /// default database instead of DatabaseName.
        /// </summary>
        public string GetConnectionString(bool forMetadata)
        {
            SqlConnectionStringBuilder serverCon = new SqlConnectionStringBuilder();
            // Null fields become empty strings, so the builder never receives a null.
            serverCon.DataSource = ServerName ?? string.Empty;

            if (!forMetadata)
                serverCon.InitialCatalog = DatabaseName ?? string.Empty;

            // Windows authentication sets Integrated Security and leaves out the user and
            // password; otherwise both are written. For example, server S, database D, user U and
            // password P give Data Source=S;Initial Catalog=D;User ID=U;Password=P.
            if (IsWindowsAuthentication)
                serverCon.IntegratedSecurity = true;
            else
            {
                serverCon.UserID = UserName ?? string.Empty;
                serverCon.Password = DatabasePassword ?? string.Empty;
            }

            return serverCon.ConnectionString;
        }

        

        public FlowDirection FlowDirection
        {
            get { return GetValue<FlowDirection>(); }
            set { SetValue(value); }
        }

        public bool IsNotInProcess
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }
    }

    public class DatabaseServer : DataEntity
    {
        public string MachineName
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string InstanceName
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string Version
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string FullText
        {
            get
            {
                // Machine PC1, instance SQLEXPRESS and version 15.0 give PC1.SQLEXPRESS(15.0).
                // With no instance the result is PC1(15.0), and a null Version still leaves empty
                // parentheses.
                string result = MachineName;
                if (!string.IsNullOrEmpty(InstanceName))
                    result += "." + InstanceName;
                result += "(" + Version + ")";
                return result;
            }
        }

        /// <summary>
        /// Like FullText without the version, with a backslash before the instance, matching the form
        /// typed as a server name.
        /// </summary>
        public override string ToString()
        {
            // For the same PC1 and SQLEXPRESS this gives PC1\SQLEXPRESS. An empty instance returns
            // just the machine name.
            string result = MachineName;
            if (!string.IsNullOrEmpty(InstanceName))
                result += "\\" + InstanceName;

            return result;
        }

        /// <summary>
        /// Gives the DataEntity base the concrete type to create when it needs a new instance of
        /// this entity.
        /// </summary>
        protected override DataEntity CreateInstance()
        {
            return new DatabaseServer();
        }
    }

}
