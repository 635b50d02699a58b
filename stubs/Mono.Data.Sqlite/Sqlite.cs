// Stand-in for Mono.Data.Sqlite: the connection, command and reader the game uses, handing on to Microsoft.Data.Sqlite.
using System;
using Ms = Microsoft.Data.Sqlite;

namespace Mono.Data.Sqlite
{
    /// <summary>
    /// Implements only IDisposable, unlike Mono's SqliteConnection, which derives from
    /// DbConnection, so it cannot be passed where a DbConnection is expected.
    /// </summary>
    public class SqliteConnection : IDisposable
    {
        internal readonly Ms.SqliteConnection inner;
        /// <summary>Takes Mono's "URI=file:path" form as well as "Data Source=path".</summary>
        public SqliteConnection(string connectionString)
        {
            // Only this prefix is rewritten, 9 characters long, so "URI=file:game.db" becomes
            // "Data Source=game.db". Other Mono keys such as Version reach Microsoft.Data.Sqlite
            // unchanged, and it rejects keywords it does not know.
            if (connectionString.StartsWith("URI=file:", StringComparison.OrdinalIgnoreCase))
                connectionString = "Data Source=" + connectionString.Substring(9);
            inner = new Ms.SqliteConnection(connectionString);
        }
        public void Open() { inner.Open(); }
        public void Close() { inner.Close(); }
        public SqliteCommand CreateCommand() { return new SqliteCommand(inner.CreateCommand()); }
        public void Dispose() { inner.Dispose(); }
    }

    /// <summary>
    /// Implements only IDisposable, unlike Mono's SqliteCommand, which derives from DbCommand.
    /// </summary>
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

    /// <summary>A DbDataReader as Mono's is (the game casts it to DbDataReader).</summary>
    public class SqliteDataReader : System.Data.Common.DbDataReader
    {
        readonly Ms.SqliteDataReader inner;
        internal SqliteDataReader(Ms.SqliteDataReader inner) { this.inner = inner; }
        public override bool HasRows { get { return inner.HasRows; } }
        public override int FieldCount { get { return inner.FieldCount; } }
        public override int Depth { get { return inner.Depth; } }
        public override bool IsClosed { get { return inner.IsClosed; } }
        public override int RecordsAffected { get { return inner.RecordsAffected; } }
        public override bool Read() { return inner.Read(); }
        public override bool NextResult() { return inner.NextResult(); }
        public override bool GetBoolean(int i) { return inner.GetBoolean(i); }
        public override byte GetByte(int i) { return inner.GetByte(i); }
        public override long GetBytes(int i, long offset, byte[] buffer, int bufferOffset, int length) { return inner.GetBytes(i, offset, buffer, bufferOffset, length); }
        public override char GetChar(int i) { return inner.GetChar(i); }
        public override long GetChars(int i, long offset, char[] buffer, int bufferOffset, int length) { return inner.GetChars(i, offset, buffer, bufferOffset, length); }
        public override string GetDataTypeName(int i) { return inner.GetDataTypeName(i); }
        public override DateTime GetDateTime(int i) { return inner.GetDateTime(i); }
        public override decimal GetDecimal(int i) { return inner.GetDecimal(i); }
        public override Type GetFieldType(int i) { return inner.GetFieldType(i); }
        public override Guid GetGuid(int i) { return inner.GetGuid(i); }
        public override int GetInt32(int i) { return inner.GetInt32(i); }
        public override short GetInt16(int i) { return inner.GetInt16(i); }
        public override long GetInt64(int i) { return inner.GetInt64(i); }
        public override float GetFloat(int i) { return inner.GetFloat(i); }
        public override double GetDouble(int i) { return inner.GetDouble(i); }
        public override string GetString(int i) { return inner.GetString(i); }
        public override string GetName(int i) { return inner.GetName(i); }
        public override int GetOrdinal(string name) { return inner.GetOrdinal(name); }
        public override object GetValue(int i) { return inner.GetValue(i); }
        public override int GetValues(object[] values) { return inner.GetValues(values); }
        public override bool IsDBNull(int i) { return inner.IsDBNull(i); }
        public override object this[int i] { get { return inner[i]; } }
        public override object this[string name] { get { return inner[name]; } }
        public override System.Collections.IEnumerator GetEnumerator() { return inner.GetEnumerator(); }
        public override void Close() { inner.Close(); }
        protected override void Dispose(bool disposing) { if (disposing) inner.Dispose(); base.Dispose(disposing); }
    }
}
