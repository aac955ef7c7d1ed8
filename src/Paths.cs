/// <summary>
/// Holds relative paths for UI windows, pooled cells, animations, config and audio, composed from
/// folder constants at compile time. Each pooled prefab has a *_PATH constant and a separate
/// constant holding its bare prefab name.
/// </summary>
public class Paths
{
    /*公共父级*/
    private const string PREFAB_FOLDER = "Prefab/";
    //专用prefab的文件夹路径
    public const string VIEW_FOLDER = "Prefab/View/";//各窗口
    public const string VIEW_COMMON_FOLDER = "Prefab/View/Common/";//窗口公共元素    
    public const string VIEW_NORMAL_FOLDER = "Prefab/View/Normal/";//普通窗口  
    /// <summary>
    /// Base folder for every CELL_* and NODE_* path further down.
    /// </summary>
    public const string POOL_FOLDER = "Prefab/Pool/";//对象池预设

    /// <summary>
    /// The player and hero animation folders are siblings under "Prefab/Dragon/".
    /// </summary>
    public const string PLAYER_DRAGON_FOLDER = "Prefab/Dragon/Player/";//龙骨动画

    public const string HERO_DRAGON_FOLDER = "Prefab/Dragon/Hero/";//龙骨动画

    //音频文件夹路径
    public const string CONFIG_FOLDER = "Config/";
    /// <summary>
    /// Nested inside CONFIG_FOLDER, ending with a slash so that level file names can be appended.
    /// </summary>
    public const string CONFIG_LV = "Config/Lv/";
    public const string AUDIO_FOLDER = "Audio/";//音效

    public const string UI_EVENT = "UI/Event/";
    public const string UI_EVENT_PLAYER = "UI/Event/player/";
    public const string UI_EVENT_HOUSE = "UI/Event/house/";
    /// <summary>
    /// Unlike its siblings it has no trailing slash, so anything appended joins the last segment
    /// directly.
    /// </summary>
    public const string UI_EVENT_FIND = "UI/Event/2";

    public const string UI_EVENT_HERO = "UI/Event/hero/";

    public const string UI_GUESS_LV = "UI/Lv/";


    /// <summary>
    /// 单独预设的路径
    /// </summary>
    public const string VIEW_PARENT = VIEW_COMMON_FOLDER + "ViewParent";//界面公共父级
    public const string VIEW_MASK = VIEW_COMMON_FOLDER + "ViewMask";//遮罩	

    public const string VIEW_LOADING = VIEW_NORMAL_FOLDER + "ViewLoading";//加载界面
    /// <summary>
    /// One of the two screens LaunchGame can open at startup, used when GameLv is not 0.
    /// </summary>
    public const string VIEW_HOME = VIEW_NORMAL_FOLDER + "ViewHome";//主界面
    public const string VIEW_RANK_ANIM = VIEW_NORMAL_FOLDER + "ViewRankAnim";//军衔动画
    /// <summary>
    /// Opened directly at startup for a player whose GameLv is 0.
    /// </summary>
    public const string VIEW_LEVEL = VIEW_NORMAL_FOLDER + "ViewLevel";//关卡界面
    public const string VIEW_LEVEL_DUANAN = VIEW_NORMAL_FOLDER + "ViewLevelDuanan";//关卡界面-看图识字
    public const string VIEW_DUANAN_FALSE = VIEW_NORMAL_FOLDER + "ViewDuananFalse";//随机关卡失败界面
    public const string VIEW_DUANAN_REWARD = VIEW_NORMAL_FOLDER + "ViewDuananReward";//红包领取界面
    public const string VIEW_DUANAN_REWARD_INFO = VIEW_NORMAL_FOLDER + "ViewDuananRewardInfo";//红包领取界面
    public const string VIEW_DUANAN_TIME_OUT = VIEW_NORMAL_FOLDER + "ViewDuananTimeOut";//随机关卡超时界面
    public const string VIEW_CONFIRM = VIEW_NORMAL_FOLDER + "ViewConfirm";//二次确认界面
    public const string VIEW_LEVEL_GUESS = VIEW_NORMAL_FOLDER + "ViewLevelGuess";//看图识字
    public const string VIEW_END = VIEW_NORMAL_FOLDER + "ViewEnd";//结算确认界面
    public const string VIEW_END_GUESS = VIEW_NORMAL_FOLDER + "ViewEndGuess";//结算确认界面
    public const string VIEW_END_DUANAN = VIEW_NORMAL_FOLDER + "ViewEndDuanan";//看图识字通关结算界面
    public const string VIEW_IDIOM = VIEW_NORMAL_FOLDER + "ViewIdiom";//成语弹窗界面
    public const string VIEW_ADDENERGY = VIEW_NORMAL_FOLDER + "ViewAddEnergy";//添加体力
    public const string VIEW_ADDTIP = VIEW_NORMAL_FOLDER + "ViewAddTip";//添加查看答案次数
    public const string VIEW_ADDFIND = VIEW_NORMAL_FOLDER + "ViewAddFind";//添加找相同次数界面

    public const string VIEW_RANK = VIEW_NORMAL_FOLDER + "ViewRank"; //军衔界面
    public const string VIEW_HOUSE = VIEW_NORMAL_FOLDER + "ViewHouse"; //家园界面

    /// <summary>
    /// Red-packet window, resolving to "Prefab/View/Normal/ViewRed".
    /// </summary>
    public const string VIEW_RED = VIEW_NORMAL_FOLDER + "ViewRed";//红包界面

    public const string VIEW_EVENT = VIEW_NORMAL_FOLDER + "ViewEvent";//成语弹窗界面

    public const string VIEW_WALLET = VIEW_NORMAL_FOLDER + "ViewWallet";
    public const string VIEW_TIXIANJILU = VIEW_NORMAL_FOLDER + "ViewTiXianJiLu";

    public const string VIEW_FIND = VIEW_NORMAL_FOLDER + "ViewFind";

    public const string VIEW_FIND_CONFIRM = VIEW_NORMAL_FOLDER + "ViewFindConfirm";
    public const string VIEW_HERO = VIEW_NORMAL_FOLDER + "ViewHero";
    /// <summary>
    /// Wheel window, whose slots follow ActivityMgr's LuckyTypeData/LuckyCountData layout.
    /// </summary>
    public const string VIEW_LUCKY = VIEW_NORMAL_FOLDER + "ViewLucky";//幸运转盘
    public const string VIEW_LUCKY_CONFIRM = VIEW_NORMAL_FOLDER + "ViewLuckyConfirm";//幸运通关界面

    public const string VIEW_TONGGUAN = VIEW_NORMAL_FOLDER + "ViewTongguan";//结算页
    public const string VIEW_FLY = VIEW_NORMAL_FOLDER + "ViewFly";

    /// <summary>
    /// 活动路径
    /// </summary>
    public const string VIEW_GET_PHONE = VIEW_NORMAL_FOLDER + "ViewGetPhone";//获得手机碎片
    public const string VIEW_CONFIRM_AC = VIEW_NORMAL_FOLDER + "ViewConfirmAC";//二次确认界面
    public const string VIEW_AC_INFO = VIEW_NORMAL_FOLDER + "ViewACInfo";//二次确认界面
    public const string VIEW_SIGNIN_CONFIRM = VIEW_NORMAL_FOLDER + "ViewSigninConfirm";//二次确认界面
    /// <summary>
    /// The matching name constant repeats the last path segment, so a renamed prefab needs both
    /// constants updated together.
    /// </summary>
    public const string CELL_WORD_PATH = POOL_FOLDER + "Cell_word";//文字方块
    public const string CELL_WORD_NAME = "Cell_word";
    public const string CELL_WORD_GUESS_PATH = POOL_FOLDER + "Cell_word_guess";//文字方块
    public const string CELL_WORD_GUESS_NAME = "Cell_word_guess";
    public const string CELL_WORD_DEV_PATH = POOL_FOLDER + "Cell_word_develop";//开发文字方块
    public const string CELL_WORD_DEV_NAME = "Cell_word_develop";
    public const string CELL_ANSWER_PATH = POOL_FOLDER + "Cell_answer";//答案方块
    public const string CELL_ANSWER_NAME = "Cell_answer";
    public const string CELL_ANSWER_GUESS_PATH = POOL_FOLDER + "Cell_answer_guess";//答案方块
    public const string CELL_ANSWER_GUESS_NAME = "Cell_answer_guess";

    public const string CELL_RANK_PATH = POOL_FOLDER + "Cell_rank";//军衔
    public const string CELL_RANK_NAME = "Cell_rank";

    public const string CELL_HOUSE_PATH = POOL_FOLDER + "Cell_house";//家园
    public const string CELL_HOUSE_NAME = "Cell_house";

    public const string CELL_HERO_PATH = POOL_FOLDER + "Cell_hero";//英雄
    public const string CELL_HERO_NAME = "Cell_hero";
    public const string CELL_HERO_HOME_PATH = POOL_FOLDER + "Cell_hero_home";//主界面的英雄
    public const string CELL_HERO_HOME_NAME = "Cell_hero_home";

    public const string CELL_IDIOM_INFO_PATH = POOL_FOLDER + "Cell_idiomInfo";//成语详细信息
    public const string CELL_IDIOM_INFO_NAME = "Cell_idiomInfo";

    /// <summary>
    /// The NODE_* pairs use a bare constant name instead of a *_NAME suffix, but keep the same
    /// path/name pairing.
    /// </summary>
    public const string NODE_RED_ANIM_PATH = POOL_FOLDER + "NodeRedAnim";//点击后动画
    public const string NODE_RED_ANIM = "NodeRedAnim";
    public const string NODE_COIN_ANIM_PATH = POOL_FOLDER + "NodeCoinAnim";//金币动画
    public const string NODE_COIN_ANIM = "NodeCoinAnim";
    public const string NODE_COIN_ANIM_END_PATH = POOL_FOLDER + "NodeCoinAnimEnd";//金币动画
    public const string NODE_COIN_ANIM_END = "NodeCoinAnimEnd";
    public const string NODE_HERO_ARRAY_PATH = POOL_FOLDER + "NodeHeroArray";//主界面-英雄
    public const string NODE_HERO_ARRAY = "NodeHeroArray";

    /// <summary>
    /// 活动路径
    /// </summary>
    public const string CELL_SIGNIN_PATH = POOL_FOLDER + "Cell_signin";//签到奖励
    public const string CELL_SIGNIN = "Cell_signin";
    /// <summary>
    /// Pooled cell for the wheel activity, paired with the bare name CELL_LUCKY_AC.
    /// </summary>
    public const string CELL_LUCKY_AC_PATH = POOL_FOLDER + "Cell_lucky_ac";//幸运转盘奖励
    public const string CELL_LUCKY_AC = "Cell_lucky_ac";

}
