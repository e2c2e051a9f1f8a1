/*
 * Backs up, restores and drops a test database. The abstract base fixes the order of steps:
 * Restore and Drop first close connections to the database through KillConnections, which does
 * nothing by default, and then call the subclass step, while Backup runs directly. The Access
 * version copies and deletes the database file. The SQL Server version connects to master with
 * SqlClient, opening a new connection for each query and closing it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Data.SqlClient;

namespace DevExpress.EasyTest.Framework {
	public abstract class DatabasesUtils {
		protected abstract void InternalRestore();
		protected abstract void InternalBackup();
		protected abstract void InternalDrop();
		protected virtual void KillConnections() {
		}
		public void Restore() {
			KillConnections();
			InternalRestore();
		}
		public void Backup() {
			InternalBackup();
		}
		public void Drop() {
			KillConnections();
			InternalDrop();
		}
	}

	public class AccessDatabasesUtils : DatabasesUtils {
		TestAccessDatabase database;
		void TryToOpenFileForExclusiveUsing(string fileName) {
			FileStream fileStream = File.Open(fileName, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite);
			fileStream.Close();
		}
		protected override void InternalRestore() {
			// With no backup file, restore leaves the current file untouched.
			if(File.Exists(this.database.Backupfilename)) {
				File.Copy(database.Backupfilename, database.DBSourceLocation, true);
			}
		}
		protected override void InternalBackup() {
			// Overwrites an earlier backup file.
			File.Copy(database.DBSourceLocation, database.Backupfilename, true);
		}
		protected override void InternalDrop() {
			if(File.Exists(database.DBSourceLocation)) {
				File.Delete(database.DBSourceLocation);
			}
		}
		public AccessDatabasesUtils(TestAccessDatabase database) {
			this.database = database;
		}
	}

	public class MSSQLDatabasesUtils : DatabasesUtils {
		TestMSSQLDatabase database;
		bool IsDeviceExists(string deviceName) {
			SqlConnection connection = new SqlConnection(GetConnectionString());
			connection.Open();
			try {
				SqlCommand command = new SqlCommand("select 1 from dbo.sysdevices where name = @deviceName", connection);
				command.Parameters.AddWithValue("@deviceName", deviceName);
				// ExecuteScalar returns null when no row matches, so a missing device gives false.
				object count = command.ExecuteScalar();
				if(count != null && (int)count == 1)
					return true;
				return false;
			} finally {
				connection.Close();
			}
		}
		void CreateBackupDevice(string deviceName, string backupFileName) {
			// The device is recreated so it points at the current backup file name.
			if(IsDeviceExists(deviceName)) {
				ExecuteNonQueryCommand("EXEC sp_dropdevice @deviceName", new SqlParameter("@deviceName", deviceName));
			}
			ExecuteNonQueryCommand("EXEC sp_addumpdevice 'disk', @deviceName, @backupFileName", new SqlParameter("@deviceName", deviceName), new SqlParameter("@backupFileName", backupFileName));
		}
		string GetConnectionString() {
			// A non-empty UserID selects a SQL login with its password, and otherwise Windows
			// integrated security is used; both connect to master so the test database itself can
			// be restored or dropped.
			if(database.Login != null && !String.IsNullOrEmpty(database.Login.UserID)) {
				return string.Format("User ID={0};Password={1};Initial Catalog=master;Data Source={2};Application Name=EasyTest", database.Login.UserID, database.Login.Password, database.Server);
			} else {
				return string.Format("Integrated Security=SSPI;Initial Catalog=master;Data Source={0};Application Name=EasyTest", database.Server);
			}
		}
		void GetLogicalNames(SqlConnection connection, ref string databaseLogicalName, ref string logLogicalName) {
			SqlCommand command = new SqlCommand("RESTORE FILELISTONLY FROM DISK = @backupFileName", connection);
			command.Parameters.AddWithValue("@backupFileName", database.Backupfilename);
			SqlDataReader reader = command.ExecuteReader();
			try {
				// Each row describes one file in the backup: type D is data and L is log, and the
				// last row of each type wins. A name stays empty when no row of its type exists.
				while(reader.Read()) {
					if(reader["Type"].ToString() == "D")
						databaseLogicalName = reader["LogicalName"].ToString();
					else if(reader["Type"].ToString() == "L")
						logLogicalName = reader["LogicalName"].ToString();
				}
			} finally {
				reader.Close();
			}
		}
		string GetDatabaseGeneralPath(SqlConnection connection)	{
			SqlCommand command = new SqlCommand(@"xp_instance_regenumvalues N'HKEY_LOCAL_MACHINE', N'SOFTWARE\Microsoft\MSSQLServer\MSSQLServer\Parameters'", connection);
			SqlDataReader reader = command.ExecuteReader();
			try {
				// Only the first returned row is read; the first two characters of its Data value
				// are dropped before taking the directory.
				reader.Read();
				string dataBasePath = reader["Data"].ToString().Remove(0, 2);
				return Path.GetDirectoryName(dataBasePath);
			} finally {
				reader.Close();
			}
		}
		void ExecuteNonQueryCommand(string commandText, params SqlParameter[] parameters) {
			SqlConnection Connection = new SqlConnection(GetConnectionString());
			Connection.Open();
			try {
				SqlCommand command = new SqlCommand(commandText, Connection);
				// Timeout in seconds, leaving room for long backup and restore runs.
				command.CommandTimeout = 500;
				command.Parameters.AddRange(parameters);
				command.ExecuteNonQuery();
			} finally {
				Connection.Close();
			}
		}
		protected override void KillConnections() {
			SqlConnection sqlServerConnection = new SqlConnection(GetConnectionString());
			sqlServerConnection.Open();
			try {
				// sp_who lists server sessions together with their database names.
				SqlCommand sqlCommand = new SqlCommand("sp_who", sqlServerConnection);
				SqlDataReader dataReader = sqlCommand.ExecuteReader();
				try {
					int databaseNameIndex = dataReader.GetOrdinal("dbname");
					while (dataReader.Read()) {
						if (!dataReader.IsDBNull(databaseNameIndex) && dataReader.GetString(databaseNameIndex) == this.database.DBName) {
							// A second connection is used because the first is still busy with the
							// open reader; a failed kill is ignored so the remaining sessions are
							// still tried.
							SqlConnection systemSqlServerConnection = new SqlConnection(GetConnectionString());
							try {
								systemSqlServerConnection.Open();
								sqlCommand = new SqlCommand("kill " + dataReader["spid"], systemSqlServerConnection);
								sqlCommand.ExecuteNonQuery();
							} catch { } finally { systemSqlServerConnection.Close(); }
						}
					}
				} finally {
					dataReader.Close();
				}
			} finally {
				sqlServerConnection.Close();
			}
		}
		protected override void InternalRestore() {
			string databaseLogicalName = "", logLogicalName = "";
			SqlConnection connection = new SqlConnection(GetConnectionString());
			string databaseGeneralPath;
			connection.Open();
			try {
				// Logical names and the server data directory are read first, and that connection
				// is closed before the restore runs on its own connection.
				GetLogicalNames(connection, ref databaseLogicalName, ref logLogicalName);
				databaseGeneralPath = GetDatabaseGeneralPath(connection);
			} finally {
				connection.Close();
			}
			string commandText = @"restore database @databaseName " +
				"from disk = @backupFileName " +
				"with file = 1, " +
				"nounload, stats = 10, recovery, replace, " +
				"move @databaseLogicalName to @databaseFileName, " +
				"move @logLogicalName to @logFileName ";
			ExecuteNonQueryCommand(commandText,
				new SqlParameter("@databaseName", this.database.DBName),
				new SqlParameter("@backupFileName", database.Backupfilename),
				new SqlParameter("@databaseLogicalName", databaseLogicalName),
				new SqlParameter("@databaseFileName", databaseGeneralPath + "\\" + this.database.DBName + ".mdf"),
				new SqlParameter("@logLogicalName", logLogicalName),
				new SqlParameter("@logFileName", databaseGeneralPath + "\\" + this.database.DBName + "_log.ldf"));
		}
		protected override void InternalBackup() {
			// The backup device is named after the database.
			string backupDeviceName = database.DBName;
			CreateBackupDevice(backupDeviceName, database.Backupfilename);
			string commandText = @"backup database @databaseName" + 
				" to @backupDeviceName" + 
				" with " +
				" init, nounload, name = @backupName" + 
				", noskip, stats = 10, noformat";
			ExecuteNonQueryCommand(commandText,
				new SqlParameter("@databaseName", this.database.DBName),
				new SqlParameter("@backupDeviceName", backupDeviceName),
				new SqlParameter("@backupName", this.database.DBName + " backup"));
		}
		protected override void InternalDrop() {
			SqlConnection Connection = new SqlConnection(GetConnectionString());
			Connection.Open();
			try {
				SqlCommand command = new SqlCommand();
				command.Connection = Connection;
				// DROP DATABASE cannot take the name as a parameter, so it is bracketed with each
				// ] doubled, e.g. a]b becomes [a]]b]; the existence check still uses the
				// parameter.
				command.CommandText = @"IF EXISTS (SELECT name FROM master.dbo.sysdatabases WHERE name = @databaseName)" +
					@"DROP DATABASE [" + this.database.DBName.Replace("]", "]]") + "]";
				command.Parameters.AddWithValue("@databaseName", this.database.DBName);
				command.ExecuteNonQuery();
			} finally {
				Connection.Close();
			}
		}
		public MSSQLDatabasesUtils(TestMSSQLDatabase database) {
			this.database = database;
		}
	}
}
