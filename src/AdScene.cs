namespace __AD__
{
    /// <summary>
    /// 原生广告场景：the placeIndex that TopOnNative.showNative reads (1 places the ad lower).
    /// </summary>
    public class AdScene
    {
        public const int 通关结算界面弹出 = 0;
        public const int 开宝箱弹出 = 1;
    }
}
