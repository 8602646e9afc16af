// Replacement for the Basic4ppc SQLite library (B4PSQL), which is not available here, over
// Microsoft.Data.Sqlite (SQLitePCLRaw.bundle_sqlite3: the system's libsqlite3).
using System;
using Microsoft.Data.Sqlite;

namespace B4PSQL
{
	public class Connection
	{
		private SqliteConnection connection;

		public object Value { get { return connection; } }

		// "Data Source = <file>"
		public void Open(string connectionString)
		{
			string file = Dbasic.Other.LocalPath(connectionString.Substring(connectionString.IndexOf('=') + 1).Trim());
			connection = new SqliteConnection("Data Source=" + file + ";Pooling=False");
			connection.Open();
		}

		public void Close() { connection.Close(); }
		public void BeginTransaction() { Execute("BEGIN"); }
		public void EndTransaction() { Execute("COMMIT"); }

		private void Execute(string sql)
		{
			using (SqliteCommand command = connection.CreateCommand())
			{
				command.CommandText = sql;
				command.ExecuteNonQuery();
			}
		}
	}

	public class Command
	{
		private readonly SqliteCommand command;

		public Command(string text, object connection)
		{
			command = ((SqliteConnection)connection).CreateCommand();
			command.CommandText = text;
		}

		public string CommandText { get { return command.CommandText; } set { command.CommandText = value; } }
		public object ExecuteReader() { return command.ExecuteReader(); }
		public int ExecuteNonQuery() { return command.ExecuteNonQuery(); }
		public void AddParameter(string name) { command.Parameters.AddWithValue("@" + name, ""); }
		public void SetParameter(string name, string value) { command.Parameters["@" + name].Value = value; }
	}

	// Values are read as text. GetValue and IsDBNull before the first ReadNextRow read the first row,
	// which that ReadNextRow then returns.
	public class DataReader
	{
		private SqliteDataReader reader;
		private bool started, pending, hasRow;

		public object Value
		{
			get { return reader; }
			set { reader = (SqliteDataReader)value; started = pending = false; }
		}

		private bool FirstRow()
		{
			if (!started)
			{
				started = pending = true;
				hasRow = reader.Read();
			}
			return hasRow;
		}

		public string GetValue(int column)
		{
			FirstRow();
			return Convert.ToString(reader.GetValue(column), Dbasic.b4p.cul);
		}

		public bool IsDBNull(int column) { return !FirstRow() || reader.IsDBNull(column); }

		public bool ReadNextRow()
		{
			if (started && pending)
			{
				pending = false;
				return hasRow;
			}
			started = true;
			return hasRow = reader.Read();
		}

		public void Close() { reader.Close(); }
	}
}
