/*
 * Changes how a control behaves while it is being designed. When the control is an
 * AutoSizeTrackBar with AutoSize on, it removes the resize handles along the axis that AutoSize
 * controls. It also removes some properties and events from the lists the designer shows. The
 * designer host reads SelectionRules when it draws grab handles, and calls the two PostFilter
 * methods when it builds the property and event lists.
 */
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;
using System.Windows.Forms;

public sealed class AutoSizeControlDesigner : ControlDesigner
{
    public AutoSizeControlDesigner()
    {

    }

    public override SelectionRules SelectionRules
    {
        get
        {
            // Only applies when the control is an AutoSizeTrackBar with AutoSize on. In that case the
            // axis the control sizes itself along cannot be resized.
            if (this.Control is AutoSizeTrackBar) // 設計的控件
            {
                // The is-check above means this as-cast cannot give null.
                AutoSizeTrackBar control = this.Control as AutoSizeTrackBar;
                if (control.AutoSize)
                {
                    // A horizontal bar loses its top and bottom handles; a vertical one loses its left
                    // and right handles.
                    if (control.GetOrientation() == Orientation.Horizontal)
                        return base.SelectionRules & ~SelectionRules.TopSizeable & ~SelectionRules.BottomSizeable;
                    else
                        return base.SelectionRules & ~SelectionRules.LeftSizeable & ~SelectionRules.RightSizeable;
                }
            }
            // Any other control, and an AutoSizeTrackBar with AutoSize off, keeps every handle the
            // base designer allows.
            return base.SelectionRules;
        }
    }
    /// <summary>
    /// Removing a name from this dictionary hides that property from this control's property grid
    /// in the designer.
    /// </summary>
    protected override void PostFilterProperties(System.Collections.IDictionary properties)
    {
        properties.Remove("ForeColor");
        properties.Remove("ForeColor");
        properties.Remove("Text");
        properties.Remove("Text");
        properties.Remove("BackColor");
        properties.Remove("BackColor");
    }
    protected override void PostFilterEvents(System.Collections.IDictionary events)
    {
        events.Remove("Move");
        events.Remove("Layout");
        events.Remove("Invalidated");
        events.Remove("HelpRequested");
        events.Remove("GotFocus");
        events.Remove("DragOver");
        events.Remove("DragLeave");
        events.Remove("DragEnter");
        events.Remove("DragDrop");
        events.Remove("QueryContinueDrag");
        events.Remove("ChangeUICues");
        events.Remove("Click");
        events.Remove("QueryContinueDrag");
        events.Remove("EnabledChanged");
        events.Remove("QueryAccessibilityHelp");
        events.Remove("PaddingChanged");
        events.Remove("Paint");
        events.Remove("ImeModeChanged");
        events.Remove("GotFocus");
        events.Remove("FontChanged");
        events.Remove("ForeColorChanged");
        events.Remove("DockChanged");
        // The base filter runs after the removals, so it only sees the events that are left.
        base.PostFilterEvents(events);
    }
}
