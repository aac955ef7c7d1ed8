/// <summary>
/// Info view whose only action is closing through btn_close.
/// </summary>
[BindPrefabV(Paths.VIEW_AC_INFO)]
public class ViewACInfo : ViewBase
{
    public override void InitBtn()
    {
        Util.Get("btn_close").AddListener(ClickClose);
    }

    private void ClickClose()
    {
        Close();
    }
}
