/*
 * Tests SqlCeHelper against a copy of tracks.sdf. The constructor seeds two rows through
 * WorkingFolder's own connection, then opens the helper on the same file. Dispose closes the
 * helper before the folder is deleted. One row's URL and title both contain apostrophes, so each
 * lookup is also checked with quotes in its arguments.
 */
using System;
using System.Collections.Generic;
using Xunit;

public class SqlCeHelperTests : IDisposable
{
    private readonly WorkingFolder folder = new WorkingFolder("tracks.sdf");
    private readonly SqlCeHelper helper = new SqlCeHelper();

    public SqlCeHelperTests()
    {
        // The values are bound as parameters, so the quotes in the second row need no escaping
        // here.
        folder.Execute("INSERT INTO Tracks (ID, URL, TITLE) VALUES (@p0, @p1, @p2)", 7, "http://a.example/1", "Morning Song");
        folder.Execute("INSERT INTO Tracks (ID, URL, TITLE) VALUES (@p0, @p1, @p2)", 9, "http://a.example/it's", "Rock 'n' Roll");
        // An empty path opens tracks.sdf in the working folder.
        helper.Open(string.Empty);
    }

    public void Dispose()
    {
        helper.CloseResources();
        folder.Dispose();
    }

    [Fact]
    public void LookupsGiveTheStoredTracksIdOrZero()
    {
        Assert.Equal(7, helper.GetIdByUrl("http://a.example/1"));
        Assert.Equal(9, helper.GetIdByUrl("http://a.example/it's"));
        // An unknown URL gives 0 rather than an exception. GetIdByUrlAndTitle also gives 0 when
        // the URL matches but the title does not.
        Assert.Equal(0, helper.GetIdByUrl("http://a.example/2"));
        Assert.Equal(9, helper.GetIdByUrlAndTitle("http://a.example/it's", "Rock 'n' Roll"));
        Assert.Equal(0, helper.GetIdByUrlAndTitle("http://a.example/1", "Evening Song"));
    }

    [Fact]
    public void ExistsNeedsBothUrlAndTitle()
    {
        Assert.True(helper.Exists("http://a.example/it's", "Tracks", "Rock 'n' Roll"));
        // URL and title must belong to the same row: row 7's URL with row 9's title gives false.
        Assert.False(helper.Exists("http://a.example/1", "Tracks", "Rock 'n' Roll"));
    }

    [Fact]
    public void FindMatchingRowMatchesTheTitlesHeadOrTail()
    {
        // "Morning Son" starts the title, "orning Song" ends it.
        Assert.True(helper.FindMatchingRow("http://a.example/1", "Tracks", "Morning Sonata"));
        Assert.True(helper.FindMatchingRow("http://a.example/1", "Tracks", "Good morning Song"));
        // A title matching neither part fails, and so does a matching title under a URL with no
        // row.
        Assert.False(helper.FindMatchingRow("http://a.example/1", "Tracks", "Evening Song"));
        Assert.False(helper.FindMatchingRow("http://a.example/2", "Tracks", "Morning Sonata"));
    }

    [Fact]
    public void CommandsRunAndQueriesReadTheTable()
    {
        helper.commandText = "INSERT INTO Tracks (ID, URL, TITLE) VALUES (11, 'http://a.example/3', 'Noon')";
        // TryExecute reports a failing command, such as one on a missing table, as false instead
        // of throwing.
        Assert.True(helper.TryExecute());
        helper.commandText = "INSERT INTO Missing VALUES (1)";
        Assert.False(helper.TryExecute());

        // RunQuery opens a reader over the whole table, and the test expects rows in insertion
        // order, with the row added above last.
        helper.RunQuery("Tracks");
        List<string> titles = new List<string>();
        while (helper.Reader.Read())
        {
            titles.Add((string)helper.Reader["TITLE"]);
        }
        Assert.Equal(new[] { "Morning Song", "Rock 'n' Roll", "Noon" }, titles);
    }
}
