// A stand-in for the OLE DB provider, which Mono lacks: only the members TrackWallet calls. It hands
// the program's SQL on, unchanged, to SQLite through Mono.Data.Sqlite; `?` parameters bind by position.
using System;
using Mono.Data.Sqlite;
namespace System.Data.OleDb
{
	public enum OleDbType
	{
		Char, Boolean, Integer
	}

	public class OleDbConnection : IDisposable
	{
		internal SqliteConnection sqlite;

		public OleDbConnection(string connectionString)
		{
			sqlite = new SqliteConnection(connectionString);
		}

		public void Open()
		{
			sqlite.Open();
		}

		public void Close()
		{
			sqlite.Close();
		}

		public void Dispose()
		{
			sqlite.Dispose();
		}
	}

	public class OleDbParameter
	{
		internal SqliteParameter sqlite = new SqliteParameter();

		public object Value
		{
			get { return sqlite.Value; }
			set { sqlite.Value = value; }
		}
	}

	public class OleDbParameterCollection
	{
		internal SqliteCommand command;

		/// <summary>
		/// This stub drops the name and type, and the overload below also drops the size; the real
		/// OleDbParameterCollection sets them all on the parameter it adds.
		/// </summary>
		public OleDbParameter Add(string name, OleDbType type)
		{
			OleDbParameter parameter = new OleDbParameter();
			command.Parameters.Add(parameter.sqlite);
			return parameter;
		}

		public OleDbParameter Add(string name, OleDbType type, int size)
		{
			return Add(name, type);
		}
	}

	public class OleDbCommand : IDisposable
	{
		private SqliteCommand sqlite;
		public OleDbParameterCollection Parameters = new OleDbParameterCollection();

		public OleDbCommand(string sql, OleDbConnection connection)
		{
			sqlite = new SqliteCommand(sql, connection.sqlite);
			Parameters.command = sqlite;
		}

		public OleDbDataReader ExecuteReader()
		{
			return new OleDbDataReader(sqlite.ExecuteReader());
		}

		public int ExecuteNonQuery()
		{
			return sqlite.ExecuteNonQuery();
		}

		public void Dispose()
		{
			sqlite.Dispose();
		}
	}

	public class OleDbDataReader
	{
		private SqliteDataReader sqlite;

		internal OleDbDataReader(SqliteDataReader reader)
		{
			sqlite = reader;
		}

		public bool Read()
		{
			return sqlite.Read();
		}

		public string GetString(int ordinal)
		{
			return sqlite.GetString(ordinal);
		}
	}
}
