/*
 * Stores values under string keys in Unity's PlayerPrefs and handles only int, float and string.
 * Get chooses the PlayerPrefs getter by T, while Set chooses the setter by the value's runtime
 * type.
 */
using UnityEngine;

/// <summary>
/// 用PlayerPrefs存储int、float、string
/// </summary>
public class PlayerPrefsMemory : IDataMemory
{
    public void Clear(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }

    public void ClearAll()
    {
        PlayerPrefs.DeleteAll();
    }

    public T Get<T>(string key)
    {
        // Any other T returns default(T), and an unset key gives PlayerPrefs' defaults: 0, 0f or
        // an empty string.
        object value = default(T);
        if (typeof(T) == typeof(int))
        {
            value = PlayerPrefs.GetInt(key);
        }
        else if (typeof(T) == typeof(float))
        {
            value = PlayerPrefs.GetFloat(key);
        }
        else if (typeof(T) == typeof(string))
        {
            value = PlayerPrefs.GetString(key);
        }
        return (T)value;
    }

    public void Set<T>(string key, T value)
    {
        // A value of any other type is dropped without error.
        if (value is int i)
        {
            PlayerPrefs.SetInt(key, i);
        }
        else if (value is float f)
        {
            PlayerPrefs.SetFloat(key, f);
        }
        else if (value is string s)
        {
            PlayerPrefs.SetString(key, s);
        }
    }
}
