// Stand-in for ADO (the ADODB COM library) over the Jet provider, which exist only on Windows.
// The database is the file that the connection string's Data Source names, kept as SQLite
// through Mono.Data.Sqlite: only the members that MireTix calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace ADODB
{
	public enum SchemaEnum { adSchemaTables = 20 }

	public enum CursorTypeEnum { adOpenForwardOnly = 0, adOpenKeyset = 1, adOpenDynamic = 2, adOpenStatic = 3 }

	public enum LockTypeEnum { adLockReadOnly = 1, adLockPessimistic = 2, adLockOptimistic = 3, adLockBatchOptimistic = 4 }

	public enum AffectEnum { adAffectCurrent = 1 }

	public class ConnectionClass
	{
		internal SqliteConnection connection;

		/// <summary>Opens the file that Data Source names; a file that does not exist fails, as with Jet.</summary>
		public void Open(string ConnectionString, string UserID, string Password, int Options)
		{
			string file = Regex.Match(ConnectionString, @"Data Source=([^;]*)", RegexOptions.IgnoreCase).Groups[1].Value.Trim();
			if (!File.Exists(file))
				throw new FileNotFoundException("Could not find file '" + file + "'.", file);
			connection = new SqliteConnection("Data Source=" + file);
			connection.Open();
		}

		public void Close()
		{
			if (connection != null)
				connection.Close();
			connection = null;
		}

		/// <summary>The tables: TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME, TABLE_TYPE.</summary>
		public Recordset OpenSchema(SchemaEnum Schema, object Restrictions, object SchemaID)
		{
			Recordset schema = new RecordsetClass();
			schema.Read(connection, "SELECT NULL AS TABLE_CATALOG, NULL AS TABLE_SCHEMA, name AS TABLE_NAME, upper(type) AS TABLE_TYPE " +
				"FROM sqlite_master WHERE type IN ('table', 'view') AND name NOT LIKE 'sqlite_%'", null);
			return schema;
		}
	}

	public class Field
	{
		public string Name;
	}

	public class Fields
	{
		internal List<Field> list = new List<Field>();

		public int Count
		{
			get { return list.Count; }
		}

		public Field this[object Index]
		{
			get { return list[Convert.ToInt32(Index)]; }
		}
	}

	/// <summary>
	/// A recordset over a table: records are read when it opens; a deleted record keeps its place until it is reopened.
	/// </summary>
	public class Recordset
	{
		class Record
		{
			public long RowId;
			public object[] Values;
			public bool IsNew, IsDirty, IsDeleted;
		}

		SqliteConnection connection;
		string table;
		List<Record> records = new List<Record>();
		int position;
		Fields fields = new Fields();

		public Fields Fields
		{
			get { return fields; }
		}

		/// <summary>The records, deleted ones too, as they keep their places.</summary>
		public int RecordCount
		{
			get { return records.Count; }
		}

		/// <summary>Opens "SELECT * FROM [table]" on the connection.</summary>
		public void Open(object Source, object ActiveConnection, CursorTypeEnum CursorType, LockTypeEnum LockType, int Options)
		{
			// Only a source of the form "FROM [name]" is read, and the cursor type, lock type and
			// options are ignored. ADO takes any SQL as the source and honours them.
			string name = Regex.Match((string)Source, @"FROM\s+\[(.*)\]", RegexOptions.IgnoreCase).Groups[1].Value.Replace("]]", "]");
			table = "\"" + name.Replace("\"", "\"\"") + "\"";
			Read(((ConnectionClass)ActiveConnection).connection, "SELECT rowid, * FROM " + table, table);
		}

		internal void Read(SqliteConnection _connection, string sql, string _table)
		{
			connection = _connection;
			table = _table;
			records.Clear();
			fields.list.Clear();
			position = 0;
			int first = table == null ? 0 : 1;
			using (SqliteCommand command = new SqliteCommand(sql, connection))
			using (SqliteDataReader reader = command.ExecuteReader())
			{
				for (int i = first; i < reader.FieldCount; i++)
					fields.list.Add(new Field { Name = reader.GetName(i) });
				while (reader.Read())
				{
					Record record = new Record { Values = new object[fields.Count] };
					for (int i = 0; i < fields.Count; i++)
						record.Values[i] = reader.GetValue(i + first);
					if (first == 1)
						record.RowId = reader.GetInt64(0);
					records.Add(record);
				}
			}
		}

		Record Current
		{
			get
			{
				if (position < 0 || position >= records.Count)
					throw new InvalidOperationException("Either BOF or EOF is True, or the current record has been deleted.");
				return records[position];
			}
		}

		/// <summary>Whether the current record is past the last one, as in an empty recordset.</summary>
		public bool EOF
		{
			get { return position >= records.Count; }
		}

		/// <summary>The records from the current one to the end, as [field, record]; the current record is then the end.
		/// As in ADO, it fails at the end, so on an empty recordset.</summary>
		public object GetRows(int Rows, object Start, object Fields)
		{
			if (EOF)
				throw new InvalidOperationException("Either BOF or EOF is True, or the current record has been deleted.");
			// Rows, Start and Fields are ignored, so all the remaining records come back, where
			// ADO returns at most Rows of them.
			List<Record> rest = records.GetRange(position, records.Count - position).FindAll(r => !r.IsDeleted);
			object[,] result = new object[fields.Count, rest.Count];
			for (int j = 0; j < rest.Count; j++)
				for (int i = 0; i < fields.Count; i++)
					result[i, j] = rest[j].Values[i];
			position = records.Count;
			return result;
		}

		/// <summary>Appends a new record and makes it the current one, saving one still pending.</summary>
		public void AddNew(object FieldList, object Values)
		{
			Update();
			Record record = new Record { Values = new object[fields.Count], IsNew = true };
			for (int i = 0; i < fields.Count; i++)
				record.Values[i] = DBNull.Value;
			records.Add(record);
			position = records.Count - 1;
		}

		/// <summary>Writes the pending new or changed record to the table.</summary>
		public void Update(object Fields = null, object Values = null)
		{
			// Fields and Values are ignored here, where ADO sets those fields before it saves.
			Record record = records.Find(r => r.IsNew || r.IsDirty);
			if (record == null)
				return;
			using (SqliteCommand command = new SqliteCommand(connection))
			{
				List<string> names = new List<string>();
				for (int i = 0; i < fields.Count; i++)
					if (record.IsDirty || record.Values[i] != DBNull.Value)
					{
						names.Add("\"" + fields[i].Name.Replace("\"", "\"\"") + "\"");
						command.Parameters.Add(new SqliteParameter { Value = record.Values[i] });
					}
				if (record.IsNew)
					command.CommandText = names.Count == 0 ? "INSERT INTO " + table + " DEFAULT VALUES" :
						"INSERT INTO " + table + " (" + string.Join(", ", names.ToArray()) + ") VALUES (" + string.Join(", ", names.ConvertAll(n => "?").ToArray()) + ")";
				else
				{
					command.CommandText = "UPDATE " + table + " SET " + string.Join(", ", names.ConvertAll(n => n + " = ?").ToArray()) + " WHERE rowid = ?";
					command.Parameters.Add(new SqliteParameter { Value = record.RowId });
				}
				command.ExecuteNonQuery();
			}
			if (record.IsNew)
				using (SqliteCommand command = new SqliteCommand("SELECT last_insert_rowid()", connection))
					record.RowId = (long)command.ExecuteScalar();
			record.IsNew = record.IsDirty = false;

			// read back what the table gave the record (defaults, counters)
			using (SqliteCommand command = new SqliteCommand("SELECT * FROM " + table + " WHERE rowid = ?", connection))
			{
				command.Parameters.Add(new SqliteParameter { Value = record.RowId });
				using (SqliteDataReader reader = command.ExecuteReader())
					if (reader.Read())
						for (int i = 0; i < fields.Count; i++)
							record.Values[i] = reader.GetValue(i);
			}
		}

		public object get_Collect(object Index)
		{
			return Current.Values[Convert.ToInt32(Index)];
		}

		public void set_Collect(object Index, object value)
		{
			Record record = Current;
			record.Values[Convert.ToInt32(Index)] = value;
			record.IsDirty = !record.IsNew;
		}

		public void MoveFirst()
		{
			Update();
			position = 0;
		}

		public void Move(int NumRecords, object Start = null)
		{
			Update();
			position += NumRecords;
		}

		/// <summary>Deletes the current record from the table; it keeps its place here until the recordset is reopened.</summary>
		public void Delete(AffectEnum AffectRecords)
		{
			Record record = Current;
			if (!record.IsNew)
				using (SqliteCommand command = new SqliteCommand("DELETE FROM " + table + " WHERE rowid = ?", connection))
				{
					command.Parameters.Add(new SqliteParameter { Value = record.RowId });
					command.ExecuteNonQuery();
				}
			record.IsNew = record.IsDirty = false;
			record.IsDeleted = true;
		}

		public void Close()
		{
			if (table != null && connection != null && connection.State == System.Data.ConnectionState.Open)
				Update();
			records.Clear();
		}
	}

	public class RecordsetClass : Recordset
	{
	}
}
