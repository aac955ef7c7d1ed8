using UnityEngine;

[BindPrefabV(Paths.VIEW_TONGGUAN)]
public class ViewTongguan : ViewBase
{
    public override void InitUI()
    {
        Util.Get("img_icon/text_title").Text.text = string.Format("通关{0}", GameConst.RED_hongbao);
        Util.Get("img_icon/text_count").Text.text = string.Format("{0}元", GameConst.DESIGN_TONGGUAN_RED);
        Util.Get("img_icon/text_tip1").Text.text = string.Format("满级即可获得{0}奖励", GameConst.RED_hongbao);
        Util.Get("img_icon/text_tip2").Text.text = string.Format("{0}元", GameConst.DESIGN_TONGGUAN_RED);
        Util.Get("img_icon/text_tip3").Text.text = string.Format("(提现秒{0})", GameConst.RED_daozhang);
        Util.Get("btn_claim/text_btn").Text.text = "领取奖金";
        Util.Get("btn_close/text_btn").Text.text = "继续游戏";
    }

    public override void InitBtn()
    {
        Util.Get("btn_close").AddListener(Close);
        Util.Get("btn_claim").AddListener(ClickClaim);
    }


    /// <summary>
    /// Shows a tip only and reads no balance.
    /// </summary>
    void ClickClaim()
    {
        NormalSingleton<UIMgr>.Instance.ShowTip("金额不足", 40, 0, Vector3.zero, true);
    }

    void ClickClose()
    {
        Close();
    }
}
