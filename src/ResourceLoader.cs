/*
 * Loads assets by path from Unity's Resources folders. Prefabs are instantiated under the given
 * parent; sprites, text and audio come back as the loaded assets.
 */
using UnityEngine;

/// <summary>
/// 从Resources加载资源
/// </summary>
public class ResourceLoader : ILoader
{
    public GameObject LoadPrefab(string path, Transform parent = null)
    {
        // A wrong path makes Load return null, and Instantiate then throws.
        return Object.Instantiate(Resources.Load<GameObject>(path), parent);
    }

    public Sprite LoadImage(string path)
    {
        return Resources.Load<Sprite>(path);
    }

    public TextAsset LoadText(string path)
    {
        return Resources.Load<TextAsset>(path);
    }

    public AudioClip LoadAudio(string path)
    {
        return Resources.Load<AudioClip>(path);
    }
}
