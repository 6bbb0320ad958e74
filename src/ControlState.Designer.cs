partial class ControlState
{
    /// <summary>
    /// 設計器支持所需的方法
    /// </summary>
    private void um()
    {
        components = new System.ComponentModel.Container();
    }
}
