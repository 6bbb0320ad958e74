/*
 * Drives ImportForm through its controls by name. _buttonGetData splits pasted station details
 * into the text boxes, and _buttonOK writes them to the cri table of a copied CRIDB.sdf. The
 * WorkingFolder field initializes before the form, so the copy is already the current directory
 * when the form is created. Dispose closes the form before deleting the folder. Message boxes
 * raised by the OK button are closed by a timer so the blocking click can return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class ImportFormTests : IDisposable
{
    private readonly WorkingFolder folder = new WorkingFolder("CRIDB.sdf");
    private readonly ImportForm form = new ImportForm();

    public ImportFormTests()
    {
        form.Show();
    }

    public void Dispose()
    {
        form.Dispose();
        folder.Dispose();
    }

    private string this[string name]
    {
        // Reads or writes the Text of a control placed directly on the form, found by its Name; an
        // unknown name gives null and so a NullReferenceException.
        get { return form.Controls[name].Text; }
        set { form.Controls[name].Text = value; }
    }

    /// <summary>
    /// Clicks the button and closes each message box it shows, giving back how many there were:
    /// the click returns only once every modal box is closed.
    /// </summary>
    private int ClickClosingMessageBoxes(string button)
    {
        // Forms already open are recorded first, so only windows that appear during the click are
        // counted as message boxes.
        List<Form> before = Application.OpenForms.Cast<Form>().ToList();
        HashSet<Form> shown = new HashSet<Form>();
        using (Timer timer = new Timer())
        {
            // A Windows Forms timer ticks on the UI thread, and the modal box's own message loop
            // keeps it ticking, so it can close the box while PerformClick is still blocked.
            timer.Interval = 200;
            timer.Tick += delegate
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Except(before).ToList())
                {
                    // A set, so a box still open on a later tick is counted only once.
                    shown.Add(box);
                    box.Close();
                }
            };
            timer.Start();
            ((Button)form.Controls[button]).PerformClick();
        }
        return shown.Count;
    }

    private void Parse(string details)
    {
        this["_extendedTextBoxInput"] = details;
        ((Button)form.Controls["_buttonGetData"]).PerformClick();
    }

    [Fact]
    public void ParsingFillsTheBoxesFromSevenOrEightSections()
    {
        // Seven sections split on '|'. URL1 joins the second and third, URL2 is the second up to
        // its space, and the third and fourth give the MP3 sizes. With no WMA section that box
        // reads N/A, and the logo URL is the text after "Logo: ".
        Parse("Radio A|http://a.example/live stream|bitrate size=128k mp3|low size=32k|genre|" + Environment.NewLine + "Logo: http://a.example/logo.png|end");
        Assert.Equal("Radio A", this["_textBoxName"]);
        Assert.Equal("http://a.example/live streambitrate size=128k mp3", this["_textBoxURL1"]);
        Assert.Equal("http://a.example/live", this["_textBoxURL2"]);
        Assert.Equal("size=128k", this["_textBoxMp3Broadband"]);
        Assert.Equal("size=32k", this["_textBoxMp3Narrowband"]);
        Assert.Equal("N/A", this["_textBoxWmaNarrowband"]);
        Assert.Equal("http://a.example/logo.png", this["_textBoxLogoURL"]);

        // An eighth section: the third holds the WMA narrowband value and the rest move along.
        Parse("Radio B|http://b.example/on air|WMA: 20k|hi size=96k|lo size=24k|genre|Logo: b.example/b.gif|end");
        Assert.Equal("http://b.example/on airWMA: 20k", this["_textBoxURL1"]);
        Assert.Equal("20k", this["_textBoxWmaNarrowband"]);
        Assert.Equal("size=96k", this["_textBoxMp3Broadband"]);
        Assert.Equal("size=24k", this["_textBoxMp3Narrowband"]);
        Assert.Equal("b.example/b.gif", this["_textBoxLogoURL"]);
    }

    [Fact]
    public void WritingInsertsTheStationAndClearsTheBoxes()
    {
        Parse("Radio O'Neil|http://c.example/live x|size=64k|size=16k|g|Logo: c.example/c.png|end");
        this["_textBoxHomepage"] = "c.example";
        this["_textBoxCategories"] = "廣州";

        // A successful insert is expected to raise exactly one message box.
        Assert.Equal(1, ClickClosingMessageBoxes("_buttonOK"));

        // The row's column order mirrors the boxes. The apostrophe in the name must reach the
        // table intact, and the WMA broadband column gets text the test never typed.
        List<object[]> rows = folder.Rows("SELECT * FROM cri");
        // Each box lands in the column of its name.
        Assert.Equal(new object[] { "Radio O'Neil", "http://c.example/live xsize=64k", "http://c.example/live", "size=64k", "size=16k", "Typical WMA Broadband", "N/A", "廣州", "c.example/c.png", "c.example" }, rows.Single());
        Assert.Equal(string.Empty, this["_textBoxName"]);
        Assert.Equal(string.Empty, this["_textBoxHomepage"]);
    }

    [Fact]
    public void WritingWithAnEmptyBoxDoesNothing()
    {
        Parse("Radio D|http://d.example/live x|size=64k|size=16k|g|Logo: d.example/d.png|end");

        // Categories and homepage are left empty here, so no box appears, no row is written and
        // the boxes keep their text.
        Assert.Equal(0, ClickClosingMessageBoxes("_buttonOK"));

        Assert.Empty(folder.Rows("SELECT * FROM cri"));
        Assert.Equal("Radio D", this["_textBoxName"]);
    }
}
