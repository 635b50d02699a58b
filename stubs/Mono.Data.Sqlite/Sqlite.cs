// Stand-in for Mono.Data.Sqlite: the connection, command and reader the game uses, handing on to Microsoft.Data.Sqlite.
using System;
using Ms = Microsoft.Data.Sqlite;

namespace Mono.Data.Sqlite
{
    public class SqliteConnection : IDisposable
    {
        internal readonly Ms.SqliteConnection inner;
        /// <summary>Takes Mono's "URI=file:path" form as well as "Data Source=path".</summary>
        public SqliteConnection(string connectionString)
        {
            if (connectionString.StartsWith("URI=file:", StringComparison.OrdinalIgnoreCase))
                connectionString = "Data Source=" + connectionString.Substring(9);
            inner = new Ms.SqliteConnection(connectionString);
        }
        public void Open() { inner.Open(); }
        public void Close() { inner.Close(); }
        public SqliteCommand CreateCommand() { return new SqliteCommand(inner.CreateCommand()); }
        public void Dispose() { inner.Dispose(); }
    }

    public class SqliteCommand : IDisposable
    {
        readonly Ms.SqliteCommand inner;
        internal SqliteCommand(Ms.SqliteCommand inner) { this.inner = inner; }
        public SqliteCommand(string sql, SqliteConnection connection) { inner = new Ms.SqliteCommand(sql, connection.inner); }
        public string CommandText { get { return inner.CommandText; } set { inner.CommandText = value; } }
        public SqliteDataReader ExecuteReader() { return new SqliteDataReader(inner.ExecuteReader()); }
        public int ExecuteNonQuery() { return inner.ExecuteNonQuery(); }
        public object ExecuteScalar() { return inner.ExecuteScalar(); }
        public void Dispose() { inner.Dispose(); }
    }

    public class SqliteDataReader : IDisposable
    {
        readonly Ms.SqliteDataReader inner;
        internal SqliteDataReader(Ms.SqliteDataReader inner) { this.inner = inner; }
        public bool HasRows { get { return inner.HasRows; } }
        public int FieldCount { get { return inner.FieldCount; } }
        public bool Read() { return inner.Read(); }
        public int GetInt32(int i) { return inner.GetInt32(i); }
        public short GetInt16(int i) { return inner.GetInt16(i); }
        public long GetInt64(int i) { return inner.GetInt64(i); }
        public float GetFloat(int i) { return inner.GetFloat(i); }
        public double GetDouble(int i) { return inner.GetDouble(i); }
        public string GetString(int i) { return inner.GetString(i); }
        public string GetName(int i) { return inner.GetName(i); }
        public int GetOrdinal(string name) { return inner.GetOrdinal(name); }
        public bool IsDBNull(int i) { return inner.IsDBNull(i); }
        public object this[int i] { get { return inner[i]; } }
        public object this[string name] { get { return inner[name]; } }
        public void Close() { inner.Close(); }
        public void Dispose() { inner.Dispose(); }
    }
}
