using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;

public sealed partial class ControlState
{
    private System.ComponentModel.Container components;
    private int selectedIndex;
    private bool alignRight;
    private bool centered = false;
    private HorizontalAlignment textAlignment;
    private int itemWidth;
    private string text;
    /// <summary>
    /// Defaults: no selected item (-1), left-aligned text, not centered, item width 60 and empty
    /// text. InitializeComponent() runs before these are set.
    /// </summary>
    public ControlState()
    {
        this.InitializeComponent();
        this.selectedIndex = -1;
        this.alignRight = false;
        this.centered = false;
        this.textAlignment = HorizontalAlignment.Left;
        this.itemWidth = 60;
        this.text = "";
    }
}
