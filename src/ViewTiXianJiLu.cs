/// <summary>
/// Only sets its fixed texts and wires the close button.
/// </summary>
[BindPrefabV(Paths.VIEW_TIXIANJILU)]
public class ViewTiXianJiLu : ViewBase
{
    public override void InitUI()
    {
        Util.Get("panel/text_title").Text.text = string.Format("{0}记录",GameConst.RED_tixian);
        Util.Get("panel/node_empty/text_01").Text.text = "哎呀，还没有相关数据哟~";
    }

    public override void InitBtn()
    {
        Util.Get("panel/btn_img_close").AddListener(ClickClose);
    }


    void ClickClose()
    {
        Close();
    }

}
