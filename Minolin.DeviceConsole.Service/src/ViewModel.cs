/*
 * Holds the settings edited by the configuration window and turns them into a SQL Server
 * connection string and an HTTP binding address. The window fills it from the config file,
 * validates it, and writes the output of GetConnectionString(false) and GetBindingAddress back to
 * the file.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Net;
using System.Net.NetworkInformation;

namespace Minolin.DeviceConsole.Service
{
    /// <summary>
    /// Bound state of the window; values are kept by the Solmevel.DataEntity base under the property
    /// names.
    /// </summary>
    public class ViewModel : Solmevel.DataEntity
    {
        /// <summary>
        /// Set once from the activation check. IPAddressEnabled exposes it read-only for binding.
        /// </summary>
        private bool prvHasSerial = false;

        public ViewModel(bool hasSerial) : base()
        {
            prvHasSerial = hasSerial;
        }

        /// <summary>
        /// Filled from the network lookup as the choices offered for the server name.
        /// </summary>
        public List<DatabaseServer> Servers
        {
            get { return base.GetValue<List<DatabaseServer>>("Servers"); }
            set { base.SetValue<List<DatabaseServer>>("Servers", value); }
        }

        public string ServerName
        {
            get { return base.GetValue<string>("ServerName"); }
            set { base.SetValue<string>("ServerName", value); }
        }


        public string[] Databases
        {
            get { return base.GetValue<string[]>("Databases"); }
            set
            {
                base.SetValue<string[]>("Databases", value);
            }
        }

        public string DatabaseName
        {
            get { return base.GetValue<string>("DatabaseName"); }
            set { base.SetValue<string>("DatabaseName", value); }
        }

        public bool IsWindowsAuthentication
        {
            get { return base.GetValue<bool>("IsWindowsAuthentication"); }
            set { base.SetValue<bool>("IsWindowsAuthentication", value); }
        }

        public string UserName
        {
            get { return base.GetValue<string>("UserName"); }
            set { base.SetValue<string>("UserName", value); }
        }

        public string DatabasePassword
        {
            get { return base.GetValue<string>("DatabasePassword"); }
            set { base.SetValue<string>("DatabasePassword", value); }
        }

        public string Port
        {
            get { return base.GetValue<string>("Port"); }
            set { base.SetValue<string>("Port", value); }
        }

        public Solmevel.IPv4? IPAddress
        {
            get { return base.GetValue<Solmevel.IPv4?>("IPAddress"); }
            set { base.SetValue<Solmevel.IPv4?>("IPAddress", value); }
        }

        public bool IPAddressEnabled
        {
            get { return prvHasSerial; }
        }

        /// <summary>
        /// forMetadata true leaves out Initial Catalog, so the server can be reached before a
        /// database is chosen, as when listing databases. Null values become empty strings. Windows
        /// authentication sets Integrated Security and leaves out the user and password. For
        /// example, server SRV1, database Db1 and user sa give Data Source, Initial Catalog, User
        /// ID and Password keys.
        /// </summary>
        public string GetConnectionString(bool forMetadata)
        {
            SqlConnectionStringBuilder prvBuilder = new SqlConnectionStringBuilder();
            prvBuilder.DataSource = ServerName ?? string.Empty;
            if (!forMetadata)
            prvBuilder.InitialCatalog = DatabaseName ?? string.Empty;


            if (IsWindowsAuthentication)
            {
                prvBuilder.IntegratedSecurity = true;
            }
            else
            {
                prvBuilder.UserID = UserName ?? string.Empty;
                prvBuilder.Password = DatabasePassword ?? string.Empty;
            }
            return prvBuilder.ConnectionString;
        }

        public string GetBindingAddress()
        {
            return string.Format("http://{0}:{1}", IPAddress.ToString(), Port);
        }
    }
}
