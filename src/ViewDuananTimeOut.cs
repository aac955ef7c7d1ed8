/// <summary>
/// 断案超时 界面
/// </summary>
[BindPrefabV(Paths.VIEW_DUANAN_TIME_OUT)]
public class ViewDuananTimeOut : ViewBase
{
    private CallBack refresh;

    public override void InitBtn()
    {
        Util.Get("node/btn_confirm").AddListener(ClickClose);
    }

    public void Init(int rightCount, CallBack refresh)
    {
        // Init must run before the confirm button is pressed, because refresh is only set here.
        this.refresh = refresh;
        Util.Get("node/text_count").Text.text = $"时间到！本次答对{rightCount}题";
    }

    private void ClickClose()
    {
        Close();
        // Runs after Close, so a view that refresh opens is not hidden by that Close.
        refresh();
    }
}
