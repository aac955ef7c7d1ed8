/// <summary>
/// 关卡打点状态
/// </summary>
public enum Level_state
{
    enter = 0
}
