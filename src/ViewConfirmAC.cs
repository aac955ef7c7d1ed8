/*
 * Activity reward popup. Init credits count to RedPartCount, PhonePartCount or coins according to
 * type, and RefreshShow then shows the matching icon and caption. A light image spins without end
 * from InitUI onward.
 */
using DG.Tweening;
using UnityEngine;


/// <summary>
/// 活动获得
/// </summary>
[BindPrefabV(Paths.VIEW_CONFIRM_AC)]
public class ViewConfirmAC : ViewBase
{
    int type;
    int count;
    #region UI初始化
    public override void InitUI()
    {
        // Each 5-second loop turns the light a further 180 degrees. Incremental looping starts
        // each loop from the previous end rotation, so the spin continues instead of snapping
        // back.
        Util.Get("Img_Light").Trans.DORotate(new Vector3(0, 0, -180), 5, RotateMode.Fast).SetEase(DG.Tweening.Ease.Linear).SetLoops(-1, DG.Tweening.LoopType.Incremental);
    }
    #endregion
    #region 按钮点击事件
    public override void InitBtn()
    {
        Util.Get("btn_double").AddListener(ClickConfirm);
        Util.Get("btn_close").AddListener(ClickClose);
    }
    #endregion

    #region 逻辑处理
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="type"> 0红包渡劫 1手机渡劫 2金币</param>
    public void Init(int type, int count)
    {
        this.type = type;
        this.count = count;
        // Crediting happens in Init itself, so each call grants again; both buttons only close the
        // view.
        switch (type)
        {
            case 0:
                NormalSingleton<ActivityMgr>.Instance.RedPartCount += count;
                break;
            case 1:
                NormalSingleton<ActivityMgr>.Instance.PhonePartCount += count;
                break;
            case 2:
                NormalSingleton<UserMgr>.Instance.ChangeCoin(count);
                break;
        }
        RefreshShow();
    }

    void RefreshShow()
    {
        Util.Get("img_red").SetActive(type == 0);
        Util.Get("img_phone").SetActive(type == 1);
        Util.Get("img_coin").SetActive(type == 2);

        // Any type other than 0 or 1 falls to the coin caption, though only type 2 shows an icon.
        Util.Get("text_tip").Text.text = type == 0 ? string.Format("获得{0}碎片*{1}", GameConst.RED_hongbao, count) : type == 1 ? string.Format("获得手机碎片*{0}", count) : string.Format("获得元宝*{0}", count);
    }
    #endregion

    #region 事件监听

    void ClickConfirm()
    {
        Close();
    }

    void ClickClose()
    {
        Close();
    }
    #endregion
}
