using UnityEngine;

/// <summary>
///     Generic MonoBehaviour Singleton pattern implementation for easily creating new singletons from MonoBehaviour.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    // ReSharper disable once StaticFieldInGenericType
    private static T _instance;

    /// <summary>
    ///     Property to retrieve the MonoBehaviour instance for this singleton
    /// </summary>
    public static T Instance
    {
        get
        {
            // If the instance reference has not been set, yet:
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();

                // If no previous instance is found, yet:
                if (_instance == null)
                {
                    GameObject obj = new GameObject();

                    _instance = obj.AddComponent<T>();

                    // Only the created object survives scene loads. An instance found in the scene
                    // is not marked here.
                    DontDestroyOnLoad(obj);
                }
            }

            return _instance;
        }
    }
}
