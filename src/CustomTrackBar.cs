/*
 * A TrackBar subclass that adds only the disposal of its own components container; painting goes
 * straight to the base TrackBar.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

public sealed partial class CustomTrackBar : TrackBar
{
    private IContainer components;
    // 構造方法
    public CustomTrackBar()
    {
        this.InitializeComponent();
    }
    protected override void Dispose(Boolean disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
    }
}
