/*
 * Wraps a PlayerPrefs-backed IDataMemory, storing string, int and float directly and every other
 * type as JSON text.
 */
using Newtonsoft.Json;

public class DataMgr : NormalSingleton<DataMgr>, IDataMemory
{
    private IDataMemory _dataMemory;

    public DataMgr()
    {
        _dataMemory = new PlayerPrefsMemory();
    }

    public void Clear(string key)
    {
        _dataMemory.Clear(key);
    }

    public void ClearAll()
    {
        _dataMemory.ClearAll();
    }

    public T Get<T>(string key)
    {
        if (typeof(T) == typeof(Num))
        {
            string str = _dataMemory.Get<string>(key);
            // An unset or empty entry gives a new default Num instead of a null.
            if (string.IsNullOrEmpty(str))
            {
                return (T)(object)new Num();
            }
            return (T)(object)JsonConvert.DeserializeObject<Num>(str);
        }
        return _dataMemory.Get<T>(key);
    }

    public void Set<T>(string key, T value)
    {
        // Only these three types go straight to storage; any other T, including bool, is saved as
        // a JSON string.
        if (typeof(T) != typeof(string) && typeof(T) != typeof(int) && typeof(T) != typeof(float))
        {
            string str = JsonConvert.SerializeObject(value);
            _dataMemory.Set(key, str);
        }
        else
        {
            _dataMemory.Set(key, value);
        }
    }
}
