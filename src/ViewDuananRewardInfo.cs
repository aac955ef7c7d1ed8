/// <summary>
/// 断案奖励说明 界面
/// </summary>
[BindPrefabV("Prefab/View/Normal/ViewDuananRewardInfo")]
public class ViewDuananRewardInfo : ViewBase
{
    public override void InitUI()
    {
        // Matches the cases of ViewLevelDuanan.Reward.
        Util.Get("node/text_desc").Text.text = "120秒内答对21题，可随机获得20~60元宝、1个提示或1~3点体力";
    }

    public override void InitBtn()
    {
        Util.Get("node/btn_close").AddListener(ClickClose);
    }

    private void ClickClose()
    {
        Close();
    }
}
