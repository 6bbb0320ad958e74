/*
 * Wraps a SQL Server Compact connection to the tracks.sdf database, which by default lives in the
 * process's current working directory. Callers must call Open first, because connection stays null
 * until then. The query methods each write SQL into the shared commandText field and then run it
 * through ExecuteReader. Their results come back either through the public Reader field or as an
 * id or flag read from it. FindMatchingRow adds a loose title comparison on top of a URL lookup,
 * and CloseResources releases the reader and then the connection.
 */
using System;
using System.Data.SqlServerCe;
using System.IO;

internal sealed class SqlCeHelper
{
    /// <summary>
    /// Stays null until Open creates it, so any command run before Open fails.
    /// </summary>
    private SqlCeConnection connection;
    /// <summary>
    /// Only one reader is open at a time, and each later query overwrites it, so callers must
    /// finish reading before the next query.
    /// </summary>
    public SqlCeDataReader Reader;
    /// <summary>
    /// Computed once at construction, so a later change of working directory does not move the
    /// database path.
    /// </summary>
    public string connectionString = "Data Source=" + GetCurrentDirectory() + Path.DirectorySeparatorChar + "tracks.sdf";
    /// <summary>
    /// Set by the query methods (or directly by callers) and consumed by TryExecute and
    /// ExecuteReader.
    /// </summary>
    public string commandText = string.Empty;
    public SqlCeHelper()
    {
    }

    ~SqlCeHelper()
    {
    }

    private static string GetCurrentDirectory()
    {
        return Environment.CurrentDirectory;
    }

    private static string Escape(string value)
    {
        // Doubles single quotes so the value fits inside a SQL string literal, e.g. It's becomes
        // It''s; null is returned unchanged.
        return value == null ? null : value.Replace("'", "''");
    }

    public void Open(string connectionString)
    {
        try
        {
            // An empty argument keeps the default tracks.sdf path; any other value replaces the
            // stored connection string.
            if (connectionString != string.Empty)
            {
                this.connectionString = connectionString;
                this.connection = new SqlCeConnection(this.connectionString);
            }
            else
            {
                // アプリのディレクトリに配置
                this.connection = new SqlCeConnection(this.connectionString);
            }

            // データベースオープン
            this.connection.Open();
        }
        catch (Exception err)
        {
            // The connection can still be null here if building it threw, so it is checked before
            // closing.
            if (this.connection != null)
            {
                this.connection.Close();
            }
            throw err;
        }
    }

    /// <summary>
    /// SQLコマンド送信
    /// </summary>
    public bool TryExecute()
    {
        bool ret = false;
        SqlCeCommand command;
        //送信文字列
        try
        {
            //送信設定
            command = this.connection.CreateCommand();
            command.CommandText = commandText;

            //送信結果保存
            if (command.ExecuteNonQuery() < 0)
            {
                ret = false;
            }
            else
            {
                ret = true;
            }
        }
        catch (Exception ex)
        {
            // Any exception is swallowed and reported only as a false result.
            ex.ToString();
            ret = false;
        }

        return ret;
    }

    /// <summary>
    /// SQLコマンド送信
    /// </summary>
    public void ExecuteReader()
    {
        //送信文字列格納
        SqlCeCommand command = this.connection.CreateCommand();
        command.CommandText = commandText;
        // 前のリーダーを閉じる
        if (this.Reader != null)
        {
            this.Reader.Close();
        }
        Reader = command.ExecuteReader();
    }

    // 存在Id取得
    public int GetIdByUrlAndTitle(string url, string title)
    {
        int retID = 0;
        // For url a and title b this yields SELECT * FROM Tracks Where URL='a' AND TITLE='b'.
        commandText = "SELECT * FROM Tracks Where URL='" + Escape(url) + "' AND TITLE='" + Escape(title) + "'";

        ExecuteReader();
        if (this.Reader.Read())
        {
            // Only the first matching row's ID is returned; when no row matches, the result stays
            // 0.
            retID = (int)this.Reader["ID"];
        }

        return retID;
    }

    // 存在Id取得
    public int GetIdByUrl(string url)
    {
        int retID = 0;
        commandText = "SELECT * FROM Tracks Where URL='" + Escape(url) + "'";

        ExecuteReader();
        if (this.Reader.Read())
        {
            retID = (int)this.Reader["ID"];
        }

        return retID;
    }

    public void RunQuery(string table)
    {
        commandText = "SELECT * FROM " + table;
        ExecuteReader();
    }

    // 存在チェック
    public bool Exists(string url, string table, string title)
    {
        bool ret = false;
        // The TITLE column is qualified with the table name, so the table passed in must have URL
        // and TITLE columns.
        this.commandText = "SELECT * FROM " + table + " WHERE URL='" + Escape(url) + "' AND " + table + ".TITLE='" + Escape(title) + "';";

        ExecuteReader();
        int num = 0;

        // Every row is read just to count them; one row is enough for true.
        while (this.Reader.Read())
        {
            num++;
        }

        if (num > 0)
        {
            ret = true;
        }

        return ret;
    }

    // 存在チェック
    public bool FindMatchingRow(string url, string table, string title)
    {
        bool ret = false;

        //検索文字列
        this.commandText = "SELECT * FROM " + table + " WHERE URL='" + Escape(url) + "'";

        // 実行
        ExecuteReader();

        string checkData = string.Empty;

        // Rows are scanned in reader order, and the method returns on the first title that passes
        // either comparison.
        while (this.Reader.Read())
        {
            if (Reader["TITLE"] != null)
            {
                // タイトル取得
                checkData = this.Reader["TITLE"].ToString();

                // 曲名チェック
                if (MatchesHead(checkData, title))
                {
                    ret = true;
                    return ret;
                }

                // 逆順で曲名チェック
                if (MatchesTail(checkData, title))
                {
                    ret = true;
                    return ret;
                }
            }
        }

        return ret;
    }

    // 異なる順序で曲名一致チェック
    private bool MatchesTail(string storedTitle, string title)
    {
        bool ret = false;
        string exstr = string.Empty;
        exstr = storedTitle.Trim();
        string checkStr = string.Empty;

        if (exstr != string.Empty && exstr != null)
        {
            // Drops the first character, so the stored title " xSong " trims to "xSong" and
            // becomes "Song", which then must equal the last 4 characters of title.
            exstr = exstr.Substring(1, exstr.Length - 1);
            // The comparison only runs when title is strictly longer than the shortened stored
            // title, so equal lengths never match.
            if (title.Length > exstr.Length)
            {
                checkStr = title.Substring(title.Length - exstr.Length);
                if (string.Compare(exstr, checkStr) == 0)
                {
                    ret = true;
                }
            }
        }

        return ret;
    }

    // 先頭一致チェック
    private bool MatchesHead(string storedTitle, string title)
    {
        bool ret = false;
        string exstr = string.Empty;
        exstr = storedTitle.Trim();
        string checkStr = string.Empty;

        if (exstr != string.Empty && exstr != null)
        {
            // Drops the last character. For example, "Song A" becomes "Song ", and for the title
            // "Song B (live)" (13 > 5 characters) the first 5 characters "Song " compare equal,
            // giving true.
            exstr = exstr.Substring(0, exstr.Length - 1);
            if (title.Length > exstr.Length)
            {
                checkStr = title.Substring(0, exstr.Length);
                if (string.Compare(exstr, checkStr) == 0)
                {
                    ret = true;
                }
            }
        }

        return ret;
    }

    /// <summary>
    /// Releases the reader before the connection it depends on; the fields are left set afterwards.
    /// </summary>
    public void CloseResources()
    {
        if (this.Reader != null)
        {
            this.Reader.Close();
            this.Reader.Dispose();
        }

        if (this.connection != null)
        {
            this.connection.Close();
            this.connection.Dispose();
        }
    }
}
