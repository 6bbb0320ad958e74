partial class CustomTrackBar
{
    /// <summary>
    /// 設計器支持所需的方法
    /// </summary>
    private void cs()
    {
        components = new System.ComponentModel.Container();
    }
}
