// Stand-in for System.Data.OleDb, which Mono does not implement, and for the OLE DB providers, which exist
// only on Windows. Compiled into the library, its types take the place of System.Data's. Only the members
// that the library calls: the ACE provider over an Excel workbook (.xlsx) hands on to ExcelDataReader, and
// the Jet provider hands on to SQLite (Mono.Data.Sqlite) on the file that Data Source names.
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using ExcelDataReader;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	internal class OleDbConnection
	{
		internal SqliteConnection jet;
		internal DataSet workbook;

		public OleDbConnection()
		{
			ConnectionString = "";
		}

		public OleDbConnection(string connectionString)
		{
			ConnectionString = connectionString;
		}

		public string ConnectionString { get; set; }

		/// <summary>Opens the file that Data Source names: a workbook whose sheets ACE names "Sheet1$", or a Jet database.</summary>
		public void Open()
		{
			string file = Regex.Match(ConnectionString, @"Data Source=([^;]*)", RegexOptions.IgnoreCase).Groups[1].Value.Trim();
			if (!File.Exists(file))
				throw new FileNotFoundException("Could not find file '" + file + "'.", file);

			if (ConnectionString.IndexOf("Excel", StringComparison.OrdinalIgnoreCase) < 0)
			{
				jet = new SqliteConnection("Data Source=" + file);
				jet.Open();
				return;
			}

			// each sheet a table, its first row the column names
			workbook = new DataSet();
			using (FileStream stream = File.OpenRead(file))
			using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
				do
				{
					DataTable sheet = workbook.Tables.Add(reader.Name + "$");
					while (reader.Read())
					{
						object[] values = new object[reader.FieldCount];
						for (int i = 0; i < values.Length; i++)
							values[i] = reader.GetValue(i);
						if (sheet.Columns.Count == 0)
							foreach (object name in values)
								sheet.Columns.Add(Convert.ToString(name));
						else
							sheet.Rows.Add(values);
					}
				} while (reader.NextResult());
		}

		public void Close()
		{
			if (jet != null)
				jet.Close();
			jet = null;
			workbook = null;
		}

		/// <summary>"Tables": TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME, TABLE_TYPE.</summary>
		public DataTable GetSchema(string collectionName)
		{
			DataTable tables = new DataTable("Tables");
			foreach (string column in new[] { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "TABLE_TYPE" })
				tables.Columns.Add(column);
			if (workbook != null)
				foreach (DataTable sheet in workbook.Tables)
					tables.Rows.Add(null, null, sheet.TableName, "TABLE");
			else
				using (SqliteCommand command = new SqliteCommand("SELECT name FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite_%'", jet))
				using (SqliteDataReader reader = command.ExecuteReader())
					while (reader.Read())
						tables.Rows.Add(null, null, reader.GetString(0), "TABLE");
			return tables;
		}

		public OleDbCommand CreateCommand()
		{
			return new OleDbCommand("", this);
		}
	}

	internal class OleDbParameterCollection : List<KeyValuePair<string, object>>
	{
		public void AddWithValue(string parameterName, object value)
		{
			Add(new KeyValuePair<string, object>(parameterName, value));
		}
	}

	internal class OleDbCommand
	{
		private OleDbConnection connection;

		public OleDbCommand(string cmdText, OleDbConnection _connection)
		{
			CommandText = cmdText;
			connection = _connection;
			Parameters = new OleDbParameterCollection();
		}

		public string CommandText { get; set; }

		public OleDbParameterCollection Parameters { get; private set; }

		/// <summary>On a workbook, "SELECT * FROM [Sheet1$]" reads a sheet; on Jet, the SQL passes through.</summary>
		public OleDbDataReader ExecuteReader()
		{
			if (connection.workbook != null)
			{
				string sheet = Regex.Match(CommandText, @"FROM\s+\[(.*)\]", RegexOptions.IgnoreCase).Groups[1].Value;
				return new OleDbDataReader(connection.workbook.Tables[sheet].CreateDataReader());
			}
			return new OleDbDataReader(JetCommand().ExecuteReader());
		}

		public int ExecuteNonQuery()
		{
			using (SqliteCommand command = JetCommand())
				return command.ExecuteNonQuery();
		}

		// positional ? parameters, in the order they were added
		private SqliteCommand JetCommand()
		{
			SqliteCommand command = new SqliteCommand(CommandText, connection.jet);
			foreach (KeyValuePair<string, object> parameter in Parameters)
				command.Parameters.Add(new SqliteParameter { Value = parameter.Value });
			return command;
		}
	}

	internal class OleDbDataReader
	{
		private DbDataReader reader;

		internal OleDbDataReader(DbDataReader _reader)
		{
			reader = _reader;
		}

		public bool HasRows
		{
			get { return reader.HasRows; }
		}

		public DataTable GetSchemaTable()
		{
			return reader.GetSchemaTable();
		}

		public bool Read()
		{
			return reader.Read();
		}

		public int GetValues(object[] values)
		{
			return reader.GetValues(values);
		}

		public void Close()
		{
			reader.Close();
		}
	}
}
