using System.ComponentModel;
using System.Windows.Forms;

/// <summary>
/// A track bar that the forms designer lays out through AutoSizeControlDesigner.
/// </summary>
[Designer(typeof(AutoSizeControlDesigner))]
public sealed class AutoSizeTrackBar : TrackBar
{
    // 方向
    public Orientation GetOrientation()
    {
        return this.Orientation;
    }
}
