// The host's part for the game's files: the table database (etc.unity3d) that DBHelper opens,
// made at first start from its SQL text kept with the game's resources (StreamingAssets/etc.sql).
using System;
using System.IO;
using Mono.Data.Sqlite;
using UnityEngine;

public static class GameFiles
{
    /// <summary>Where DBHelper opens the database on a desktop player: streamingAssetsPath/Res/etc.unity3d.</summary>
    public static string DatabaseFile
    {
        get { return Path.Combine(Application.streamingAssetsPath, "Res", DBTNameHelper.strDBEtcName); }
    }

    /// <summary>The SQL text of the tables, copied beside the program from src/StreamingAssets.</summary>
    public static string SqlFile
    {
        get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets", "etc.sql"); }
    }

    /// <summary>Makes the database where DBHelper looks, unless one newer than the SQL text is there already.</summary>
    public static string MakeDatabase()
    {
        if (!File.Exists(DatabaseFile) || File.GetLastWriteTimeUtc(DatabaseFile) < File.GetLastWriteTimeUtc(SqlFile))
            MakeDatabase(SqlFile, DatabaseFile);
        return DatabaseFile;
    }

    /// <summary>Executes the SQL text into a fresh SQLite file.</summary>
    public static string MakeDatabase(string sqlFile, string dbFile)
    {
        string sql = File.ReadAllText(sqlFile);
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(dbFile)));
        File.Delete(dbFile);
        using (SqliteConnection connection = new SqliteConnection("Data Source=" + dbFile + ";Pooling=False"))
        {
            connection.Open();
            using (SqliteCommand command = new SqliteCommand(sql, connection))
                command.ExecuteNonQuery();
        }
        return dbFile;
    }
}
