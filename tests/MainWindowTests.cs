/*
 * Tests MainForm's list and buttons, the designer behaviour of AutoSizeTrackBar, and ScreenBounds.
 * Windows opened by a click are found through Application.OpenForms and closed at once.
 * BrowserForm's private address field is read by reflection to see what MainForm passed it. The
 * trackbar test hosts a DesignSurface to get the real AutoSizeControlDesigner, then checks its
 * SelectionRules as AutoSize and Orientation change.
 */
using System.ComponentModel;
using System.Drawing;
using System.ComponentModel.Design;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Xunit;

// The windows share one display, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MainWindowTests
{
    private static string AddressOf(BrowserForm browser)
    {
        // GetField returns null if BrowserForm has no private instance field named address, and
        // GetValue then throws, so renaming that field breaks these tests.
        return (string)typeof(BrowserForm).GetField("address", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(browser);
    }

    private static BrowserForm Browse(MainForm window)
    {
        ((Button)window.Controls["_buttonBrowse"]).PerformClick();
        // Single fails if the click opened no window, or if an earlier BrowserForm was left open,
        // which is why each one is closed before the next click.
        BrowserForm browser = Application.OpenForms.OfType<BrowserForm>().Single();
        browser.Close();
        return browser;
    }

    [Fact]
    public void StartShowsTheStationsAndItsButtonsOpenTheirWindows()
    {
        using (MainForm window = new MainForm())
        {
            window.Show();
            ListBox stations = (ListBox)window.Controls["_listBoxStations"];
            // The list must hold exactly the resource table's entries, in the same order.
            Assert.Equal(ResourceTables.ItemsPrimary, stations.Items.Cast<string>());

            ((Button)window.Controls["_buttonImport"]).PerformClick();
            Application.OpenForms.OfType<ImportForm>().Single().Close();

            // Nothing selected: BrowserForm gets no address and shows its own page.
            Assert.Equal(string.Empty, AddressOf(Browse(window)));
            // The station's name follows the country and its ';'.
            stations.SelectedIndex = 6;
            Assert.Equal("廣州交通廣播 FM93.1", AddressOf(Browse(window)));
        }
    }

    [Fact]
    public void DesignerStopsResizingAlongTheAxisAnAutoSizedTrackBarSizesItselfOn()
    {
        // Top and bottom handles drag the height, and left and right handles drag the width.
        const SelectionRules vertical = SelectionRules.TopSizeable | SelectionRules.BottomSizeable;
        const SelectionRules horizontal = SelectionRules.LeftSizeable | SelectionRules.RightSizeable;
        using (DesignSurface surface = new DesignSurface(typeof(Form)))
        {
            IDesignerHost host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
            AutoSizeTrackBar bar = (AutoSizeTrackBar)host.CreateComponent(typeof(AutoSizeTrackBar));
            ControlDesigner designer = (ControlDesigner)host.GetDesigner(bar);
            Assert.IsType<AutoSizeControlDesigner>(designer);

            bar.AutoSize = true;
            bar.Orientation = Orientation.Horizontal;
            // Auto-sized and horizontal, the height can't be dragged but the width can. Vertical
            // swaps these, and without AutoSize all four handles work.
            Assert.Equal((SelectionRules)0, designer.SelectionRules & vertical);
            Assert.Equal(horizontal, designer.SelectionRules & horizontal);
            bar.Orientation = Orientation.Vertical;
            Assert.Equal(vertical, designer.SelectionRules & vertical);
            Assert.Equal((SelectionRules)0, designer.SelectionRules & horizontal);
            bar.AutoSize = false;
            Assert.Equal(vertical | horizontal, designer.SelectionRules & (vertical | horizontal));

            // The designer is expected to hide Text and Click from the property grid and the event
            // list, while Orientation stays visible.
            Assert.Null(TypeDescriptor.GetProperties(bar)["Text"]);
            Assert.Null(TypeDescriptor.GetEvents(bar)["Click"]);
            Assert.NotNull(TypeDescriptor.GetProperties(bar)["Orientation"]);
        }
    }

    [Fact]
    public void ScreenBoundsIsTheWorkingAreaOfTheFormsScreen()
    {
        using (MainForm window = new MainForm())
        {
            ScreenBounds bounds = new ScreenBounds(window);
            // Only the size is compared, against the working area of the screen that holds the
            // form.
            Assert.Equal(Screen.GetWorkingArea(window).Size, new Size(bounds.Width, bounds.Height));
        }
    }
}
