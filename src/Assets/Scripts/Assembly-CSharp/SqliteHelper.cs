/*
 * Wraps one SQLite connection. Start opens it, ExeQuery and ReadTable return readers on it, and
 * Close closes it and drops the reference.
 */
using Mono.Data.Sqlite;

// 模板数据库(etc.unity3d)的访问
public class SqliteHelper
{
    private SqliteConnection mConnection;

    public void Start(string connectionString)
    {
        this.mConnection = new SqliteConnection(connectionString);
        this.mConnection.Open();
    }

    public SqliteDataReader ExeQuery(string sql)
    {
        SqliteCommand command = this.mConnection.CreateCommand();
        command.CommandText = sql;
        // The reader stays open on the connection until the caller disposes it; calling this
        // before Start or after Close throws NullReferenceException.
        return command.ExecuteReader();
    }

    public SqliteDataReader ReadTable(string tableName)
    {
        return this.ExeQuery("SELECT * FROM " + tableName);
    }

    public void Close()
    {
        // The null check makes a second Close, or a Close before any Start, do nothing.
        if (this.mConnection != null)
        {
            this.mConnection.Close();
            this.mConnection = null;
        }
    }
}
