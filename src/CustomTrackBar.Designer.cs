partial class CustomTrackBar
{
    /// <summary>
    /// 設計器支持所需的方法
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
    }
}
