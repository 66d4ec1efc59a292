/*
 * A WCF service that lists, makes, restores and deletes SQL Server .bak files of the database
 * named in the Time connection string. One shared instance takes concurrent calls, reads its
 * settings anew on each call and keeps no other state. Backup, Restore and Delete each return a
 * Result and log the actor's ID on success. Any exception they raise becomes a failed Result
 * through SetResultByException.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Web.Configuration;
using Minolin.Time.Backup;
using Minolin.Time.Framework;

namespace Minolin.Time.Silverlight.Web.Web_Services
{
    /// <summary>
    /// Backs up and restores the Time database (SQL Server BACKUP/RESTORE) as .bak files in the
    /// folder of setting BackupPath (default Backup/ in the site).
    /// </summary>
    [ServiceContract(Namespace = "")]
    [SilverlightFaultBehavior]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class BackupService
    {
        private static string BackupFolder
        {
            // A configured path is used as given and is not combined with the site folder.
            get { return WebConfigurationManager.AppSettings["BackupPath"] ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Backup"); }
        }

        private static SqlConnectionStringBuilder Connection
        {
            // Each access builds a new builder, so Restore can switch its InitialCatalog without
            // affecting other calls.
            get { return new SqlConnectionStringBuilder(ConfigurationManager.ConnectionStrings["Minolin.Time.Setting.Properties.Settings.MinolinTimeConnectionString"].ConnectionString); }
        }

        [OperationContract]
        public List<BackupFile> GetBackupFiles()
        {
            // Files are listed oldest first, and a missing folder gives an empty list rather than
            // an error.
            return Directory.Exists(BackupFolder)
                ? new DirectoryInfo(BackupFolder).GetFiles("*.bak").OrderBy(n => n.CreationTime).Select(ToBackupFile).ToList()
                : new List<BackupFile>();
        }

        [OperationContract]
        public Result Backup(int actorID)
        {
            var result = new Result();
            try
            {
                Directory.CreateDirectory(BackupFolder);
                var connection = Connection;
                // The name uses local time to the second, so a database named Time gives Time_
                // followed by yyyyMMddHHmmss and .bak. Two backups made in the same second get the
                // same path.
                var path = Path.Combine(BackupFolder, connection.InitialCatalog + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".bak");
                // BACKUP takes no parameter for a database name, so the name is quoted with
                // QUOTENAME and the statement is built in T-SQL, while the path stays a real
                // parameter. SQL Server writes the file and the web server reads the same path
                // next, so both must see that folder.
                Execute(connection, "DECLARE @sql nvarchar(max) = N'BACKUP DATABASE ' + QUOTENAME(@database) + N' TO DISK = @path'; EXEC sp_executesql @sql, N'@path nvarchar(4000)', @path;", connection.InitialCatalog, path);
                var file = ToBackupFile(new FileInfo(path));
                // The client receives the full path, the file name, the size text and the creation
                // time in the current culture's format, joined by ';'.
                result.Value = string.Join(";", file.FullName, file.FileName, file.Size, file.DateTime.ToString());
                result.IsSucceeded = true;
                Result.Logger.AddLog("Backup " + path + " by " + actorID);
            }
            catch (Exception ex)
            {
                result.SetResultByException(Entity.Backup, ex);
            }
            return result;
        }

        [OperationContract]
        public Result Restore(string fileName, int actorID)
        {
            var result = new Result();
            try
            {
                var connection = Connection;
                var database = connection.InitialCatalog;
                // Switching to master keeps this connection off the database being restored.
                connection.InitialCatalog = "master";
                // SINGLE_USER WITH ROLLBACK IMMEDIATE ends other sessions so that RESTORE WITH
                // REPLACE can overwrite the database, and MULTI_USER then reopens it. fileName
                // goes to SQL Server unchanged, for example as a FullName from GetBackupFiles.
                Execute(connection, "DECLARE @name nvarchar(300) = QUOTENAME(@database); DECLARE @sql nvarchar(max) = N'ALTER DATABASE ' + @name + N' SET SINGLE_USER WITH ROLLBACK IMMEDIATE; RESTORE DATABASE ' + @name + N' FROM DISK = @path WITH REPLACE; ALTER DATABASE ' + @name + N' SET MULTI_USER;'; EXEC sp_executesql @sql, N'@path nvarchar(4000)', @path;", database, fileName);
                result.IsSucceeded = true;
                Result.Logger.AddLog("Restore " + fileName + " by " + actorID);
            }
            catch (Exception ex)
            {
                result.SetResultByException(Entity.Backup, ex);
            }
            return result;
        }

        [OperationContract]
        public Result Delete(string fileName, int actorID)
        {
            var result = new Result();
            try
            {
                // File.Delete raises no error for a file that does not exist, so that case also
                // reports success.
                File.Delete(fileName);
                result.IsSucceeded = true;
                Result.Logger.AddLog("Delete backup " + fileName + " by " + actorID);
            }
            catch (Exception ex)
            {
                result.SetResultByException(Entity.Backup, ex);
            }
            return result;
        }

        private static BackupFile ToBackupFile(FileInfo file)
        {
            // Integer division rounds down, so 1,500,000 bytes gives "1464 KB".
            return new BackupFile { FullName = file.FullName, FileName = file.Name, Size = (file.Length / 1024) + " KB", DateTime = file.CreationTime };
        }

        private static void Execute(SqlConnectionStringBuilder connectionString, string commandText, string database, string path)
        {
            // CommandTimeout 0 removes the time limit, since a backup or restore can run long. The
            // connection is closed when the using block ends.
            using (var connection = new SqlConnection(connectionString.ConnectionString))
            using (var command = new SqlCommand(commandText, connection) { CommandTimeout = 0 })
            {
                command.Parameters.AddWithValue("@database", database);
                command.Parameters.AddWithValue("@path", path);
                connection.Open();
                command.ExecuteNonQuery();
            }
        }
    }
}

namespace Minolin.Time.Backup
{
    /// <summary>A backup file of the Time database as the Backup service lists it.</summary>
    public class BackupFile
    {
        public DateTime DateTime { get; set; }
        public string FileName { get; set; }
        public string FullName { get; set; }
        public string Size { get; set; }
    }
}
