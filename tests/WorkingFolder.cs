/*
 * Gives tests their own copy of a database. It creates a randomly named temp folder, copies the
 * named database from the test's base directory into it, and makes that folder the current
 * directory, so code opening the file by a relative path finds the copy. A second SQLite
 * connection to the copy seeds and reads rows. Dispose closes that connection and restores the old
 * directory before deleting the folder, since an open file or current directory can block the
 * deletion.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Mono.Data.Sqlite;

/// <summary>
/// A temporary working folder holding a copy of one of the built databases, opened beside the
/// program's own connection to seed and read it.
/// </summary>
sealed class WorkingFolder : IDisposable
{
    /// <summary>
    /// Captured as the field initializes, before the constructor changes the current directory.
    /// </summary>
    private readonly string previousDirectory = Environment.CurrentDirectory;
    private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    private readonly SqliteConnection database;

    public WorkingFolder(string databaseName)
    {
        string built = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, databaseName);
        Directory.CreateDirectory(folder);
        File.Copy(built, Path.Combine(folder, databaseName));
        Environment.CurrentDirectory = folder;
        database = new SqliteConnection("Data Source=" + Path.Combine(folder, databaseName));
        database.Open();
    }

    public void Execute(string sql, params object[] values)
    {
        using (SqliteCommand command = new SqliteCommand(sql, database))
        {
            for (int i = 0; i < values.Length; i++)
            {
                // Values bind as @p0, @p1 and so on in argument order, matching the placeholders
                // the callers write.
                command.Parameters.AddWithValue("@p" + i, values[i]);
            }
            command.ExecuteNonQuery();
        }
    }

    public List<object[]> Rows(string sql)
    {
        List<object[]> rows = new List<object[]>();
        using (SqliteCommand command = new SqliteCommand(sql, database))
        using (SqliteDataReader reader = command.ExecuteReader())
        {
            while (reader.Read())
            {
                object[] row = new object[reader.FieldCount];
                // GetValues fills the array in column order, one slot per field.
                reader.GetValues(row);
                rows.Add(row);
            }
        }
        return rows;
    }

    public void Dispose()
    {
        database.Dispose();
        Environment.CurrentDirectory = previousDirectory;
        Directory.Delete(folder, true);
    }
}
