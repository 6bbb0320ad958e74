using System.Windows.Forms;
using System.Drawing;

sealed class ScreenBounds
{
    public int Width; // 屏幕寬度
    public int Height;// 屏幕高度
    /// <summary>
    /// 獲得屏幕分辯率
    /// </summary>
    /// <param name="form">Form</param>
    public ScreenBounds(Form form)
    {
        // The working area leaves out taskbars and docked bars, so both values can be smaller than
        // the full display.
        Rectangle area = Screen.GetWorkingArea(form);// 獲得工作窗口區域的屏幕矩陣
        Width = area.Width;
        Height = area.Height;
    }
}
