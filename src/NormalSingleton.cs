/*
 * Lazily creates one shared T on first access to Instance. If T is a MonoBehaviour, it logs an
 * error and returns null without caching, so every later access tries again.
 */
using UnityEngine;

public class NormalSingleton<T> where T : class, new()
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                var t = new T();

                if (t is MonoBehaviour)
                {
                    Debug.LogError("Mono类请使用MonoSingleton");

                    return default(T);
                }

                _instance = t;
            }

            return _instance;
        }
    }
}
