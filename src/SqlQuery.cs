using UnityEngine;
using System.IO;
using Microsoft.Data.Sqlite;

/// <summary>
/// The player's progress in an SQLite file in the persistent data folder: one row per level
/// saved, with its best stars and the order it was last saved in. A level counts as won once it
/// has a star.
/// </summary>
public static class SqlQuery {

    static SqliteConnection open() {
        string path = Path.Combine(Application.persistentDataPath, "progress.db");
        // No pooling, so the file is released as soon as each query is done.
        SqliteConnection connection = new SqliteConnection("Data Source=" + path + ";Pooling=False");
        connection.Open();
        using (SqliteCommand command = connection.CreateCommand()) {
            command.CommandText = "CREATE TABLE IF NOT EXISTS levels (level INTEGER PRIMARY KEY, stars INTEGER NOT NULL, played INTEGER NOT NULL)";
            command.ExecuteNonQuery();
        }
        return connection;
    }

    /// <summary>
    /// The highest level unlocked: one past the highest normal level won, 1 when none is.
    /// Endless levels (10000 and above) do not count.
    /// </summary>
    public static int getMaxLevel() {
        using (SqliteConnection connection = open())
        using (SqliteCommand command = connection.CreateCommand()) {
            command.CommandText = "SELECT IFNULL(MAX(level), 0) + 1 FROM levels WHERE stars > 0 AND level < $endless";
            command.Parameters.AddWithValue("$endless", 10000);
            return System.Convert.ToInt32(command.ExecuteScalar());
        }
    }

    /// <summary>
    /// The normal level saved last, 1 when none is.
    /// </summary>
    public static int getLastLevelPlayed() {
        using (SqliteConnection connection = open())
        using (SqliteCommand command = connection.CreateCommand()) {
            command.CommandText = "SELECT level FROM levels WHERE level < $endless ORDER BY played DESC LIMIT 1";
            command.Parameters.AddWithValue("$endless", 10000);
            object level = command.ExecuteScalar();
            return level == null ? 1 : System.Convert.ToInt32(level);
        }
    }

    /// <summary>
    /// Saves a level played; its stars keep the best result.
    /// </summary>
    public static void saveLevel(int level, int stars) {
        using (SqliteConnection connection = open())
        using (SqliteCommand command = connection.CreateCommand()) {
            command.CommandText =
                "INSERT INTO levels (level, stars, played) VALUES ($level, $stars, (SELECT IFNULL(MAX(played), 0) + 1 FROM levels)) " +
                "ON CONFLICT(level) DO UPDATE SET stars = MAX(stars, excluded.stars), played = excluded.played";
            command.Parameters.AddWithValue("$level", level);
            command.Parameters.AddWithValue("$stars", stars);
            command.ExecuteNonQuery();
        }
        Debug.Log("Level " + level + " saved with " + stars + " stars");
    }
}
