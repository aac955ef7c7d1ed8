/*
 * Wraps a resource loader chosen in the constructor and passes each load through unchanged, except
 * that prefabs get a local position and audio names get a folder prefix.
 */
using UnityEngine;

public class LoadMgr: NormalSingleton<LoadMgr>
{
    private ILoader _loader;

    public LoadMgr()
    {
        _loader = new ResourceLoader();
    }

    public GameObject LoadPrefab(string path, Transform parent=null, Vector3 v3=new Vector3())
    {
        GameObject go = _loader.LoadPrefab(path, parent);
        // Defaults to the parent-relative origin.
        go.transform.localPosition = v3;
        return go;
    }

    public TextAsset LoadText(string path)
    {
        return _loader.LoadText(path);
    }

    public Sprite LoadImage(string path)
    {
        return _loader.LoadImage(path);
    }

    public AudioClip LoadAudio(string name)
    {
        return _loader.LoadAudio(Paths.AUDIO_FOLDER+name);
    }
}
