/// <summary>
/// 转圈箭头指向
/// </summary>
public enum ArrowPoint
{
    /// <summary>
    /// 朝上
    /// </summary>
    Up = 0,

    /// <summary>
    /// 朝下
    /// </summary>
    Down = 1,

    /// <summary>
    /// 朝左
    /// </summary>
    Left = 2,

    /// <summary>
    /// 朝右
    /// </summary>
    Right = 3
}
/// <summary>
/// 函数定义
/// 
/// 使用示例：
///  private CallBack<object,float,string> _c3;
///     private void Start()
///     {
///         _c3 = Test;
///         _c3(null,2,"ts");
///     }
///     void Test(object o,float a,string b)
///     {
///         Debug.Log(o + b + a);
/// }
/// </summary>
public delegate void CallBack();
/// <summary>
/// The generic overloads differ only in arity, from one to four arguments, so callers pick the one
/// whose type parameters match their handler's parameter list.
/// </summary>
public delegate void CallBack<T>(T arg);
public delegate void CallBack<T, X>(T arg1, X arg2);
public delegate void CallBack<T, X, Y>(T arg1, X arg2, Y arg3);
public delegate void CallBack<T, X, Y, Z>(T arg1, X arg2, Y arg3, Z arg4);
/// <summary>
/// 消息类型
/// </summary>
public enum EventType
{
    /// <summary>
    /// block is the zero value, so a default or uninitialised EventType equals block.
    /// </summary>
    block=0,
    ChangeCoin = 1,
    ChangeEnergy = 2,
    ChangeRed = 3,
    ChangeTipCount = 4,
    ChangeFindCount = 5,
    /// <summary>
    /// From here on the values are implicit, each one more than the member above (ChangeHero is 6).
    /// Inserting a member in the middle renumbers every member after it, which shifts anything
    /// stored or compared by its number.
    /// </summary>
    ChangeHero,
    ChangLuckyCount,
    ChangeRedActive,

    SelectCell,
    SelectAnswer,
    RemoveAnswer,
    ConfirmWord,
    ConfirmAnim,

    CheckAnswer,
    CheckAnswerGuess,
    CheckWrong,
    CheckNormal,
    CheckGuideInput,
    CheckGuideWrong,


    ClickTip_word,
    ClickTip,
    ReStart,
    JoinPool,
    ShowTalk,

    Ad_AddEnergy,
    Ad_AddFind,
    Ad_AddTip,
    Ad_Red,
    Ad_Lucky,
    Ad_Fly,
    Ad_ACSignin,
    Ad_DuananContinue,

    AC_SigninChange,
    AC_PhonePartCountChange,
    AC_RedPartCountChange,
    AC_LuckyCountChange,
    AC_LuckyCountByAdChange,
    AC_GetLuckyCountByAd,
    AC_LuckyAD,
    AC_LuckyCountByRedChange,
    AC_LuckySelectAnim,

}

/// <summary>
/// 游戏专查类
/// </summary>
public enum GameType
{
    /// <summary>
    /// Release is 0, so a GameType field that is never assigned reads as Release.
    /// </summary>
    Release = 0,
    Develop = 1
}


/// <summary>
/// LoadPrefab's parent defaults to null, so callers may omit it.
/// </summary>
public interface ILoader
{
     UnityEngine.GameObject LoadPrefab(string path,UnityEngine.Transform parent=null);
     UnityEngine.Sprite LoadImage(string path);
    UnityEngine.TextAsset LoadText(string path);
    UnityEngine.AudioClip LoadAudio(string pth);
}
/// <summary>
/// Matches IView's lifecycle methods except that Hide here takes an animType and there is no
/// DestroySelf.
/// </summary>
public interface IPool
{
    void Init();
    void InitUI();
    void InitBtn();
    void Enable();
    void Show(int animType);
  
    void Hide(int animType);
    void RegisterEvent();

    void RemoveEvent();
}
public interface IText
{
    void InitText();
}
public interface IView
{
    void Init();
    void InitUI();
    void InitBtn();
    void Enable();
    void Show(int animType);

    void Hide();
    void RegisterEvent();

    void RemoveEvent();

    void DestroySelf();
}
