/// <summary>
/// 游戏常量类
/// </summary>
public class GameConst
{
    //release 上线（正式）,test 内测,dev 研发
    //设置游戏模式
    public const GameType GAMETYPE = GameType.Release;
    //开启广告 false为关闭 true为开启 发布测试版时，此处关闭广告
    public const bool AD_TYPE = true;

    /// <summary>
    /// Design resolution of 750×1334, a portrait layout.
    /// </summary>
    public const int DESIGN_WIDTH = 750;
    public const int DESIGN_HEIGHT = 1334;
    public const string VERSION = "1.0.3"; //资源版本
    public const int COMPANY_LOCAL_ID = 10004; //公司在插屏的页面id


    //大数值
    public static string[] BIGINT_UNITS = new string[] { "", "K", "M", "B", "T","aa","bb","cc","dd","ee","ff","gg","hh","ii","jj","kk","ll","mm","nn","oo","pp","qq","rr","ss","tt","uu","vv","ww","xx","yy","zz"};//大数字符串单位

    #region 红包词汇内容
    /// <summary>
    /// The RED_* strings below are assembled from characters of this string by index. For example,
    /// RED_hongbao takes indices 1 and 3. Reordering or editing it changes every one of them.
    /// </summary>
    public const string CHAR_SPECIAL = "提红现包元金支账付包钱到零账额养钱龙赚";//红包特殊词语
    public static string RED_xianjin = string.Format("{0}{1}", CHAR_SPECIAL[2], CHAR_SPECIAL[5]);//现金
    public static string RED_hongbao = string.Format("{0}{1}", CHAR_SPECIAL[1], CHAR_SPECIAL[3]);//红包
    public static string RED_zhifu = string.Format("{0}{1}", CHAR_SPECIAL[6], CHAR_SPECIAL[8]);//支付
    public static string RED_daozhang = string.Format("{0}{1}", CHAR_SPECIAL[11], CHAR_SPECIAL[7]);//到账
    public static string RED_zhuanqian = string.Format("{0}{1}", CHAR_SPECIAL[18], CHAR_SPECIAL[16]);//赚钱
    public static string RED_tixian = string.Format("{0}{1}", CHAR_SPECIAL[0], CHAR_SPECIAL[2]);//提现
    #endregion

    //程序中设定特判游戏关卡数
    public const int DESIGN_GAMELV = 4900;//程序中设定特判游戏关卡数
    public const int DESIGN_TONGGUAN_RED = 1000;
    public const int DESIGN_AD_COST = 300;

    /// <summary>
    /// Equal to the ten entries of ActivityMgr.LuckyDailyRewardType.
    /// </summary>
    public const int COUNT_LUCKY = 10;
    public const int COUNT_DUANAN = 5;
    //看图识字解锁等级
    public const int LV_GUESS_UNLOCK = 15;//开启看图识字限制等级
    /// <summary>
    /// Unlock level for the mode whose keys and views carry "DUANAN", paired with LV_GUESS_UNLOCK
    /// for the guess mode.
    /// </summary>
    public const int LV_DUANAN_UNLOCK = 10;//开启看图识字限制等级
    public const int CD_DUANAN_DURTIME = 5;//看图时间
    public const int CD_GUESS_DURTIME = 5;

}
