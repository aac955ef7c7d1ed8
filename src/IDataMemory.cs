/// <summary>
/// 数据存储接口
/// </summary>
public interface IDataMemory
{
    void Clear(string key);
    void ClearAll();
    /// <summary>
    /// Implementations decide what an unset key or unsupported T returns.
    /// </summary>
    T Get<T>(string key);
    void Set<T>(string key, T value);
}
