/*
 * Plays sounds as children of a persistent singleton and gates them by three on/off flags kept
 * through DataMgr. PlayAudio creates a child with an AudioSource and loads the clip by name
 * through LoadMgr. It then either keeps the child as a looping track in audioSourceList or plays
 * it once and destroys it. The list methods (pause/resume, volume, delete, lookup) reach only
 * looping tracks, because one-shot sounds are never added to the list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement; 

// 为啥一般都会继承MonoBehaviour呢, 因为有协成, 和方便的OnEnable, OnStart, OnDestroy等
// 有些后端, 或者别的不需要MonoBehaviour的地方, 可以继承NormalSingleton
public class AudioMgr:MonoSingleton<AudioMgr>
{

    /// <summary>
    /// Each flag is true when its stored value is 0; the toggle methods below write 0 for on and 1
    /// for off.
    /// </summary>
    public bool _music;
    public bool _audio;
    public bool _shock;
    private AudioSource audioSource;

    void Test()
    {
        this.PlayAudio("BGM",1,false);
    }

    private void Awake()
    {
        // DontDestroyOnLoad的作用是:
        // 该obj不要被释放 -> 挂在MonoBehavior上的变量都会保存, 可以储存一些不想被重置的状态
        // 该obj跨场景保存
        DontDestroyOnLoad(this.gameObject);
    }

    private void Start()
    {
        // Until Start runs, all three flags are false, so PlayAudio calls made before it return
        // without playing.
        _music = NormalSingleton<DataMgr>.Instance.Get<int>(DataKey.IS_MUSIC_OPEN) == 0;
        _audio = NormalSingleton<DataMgr>.Instance.Get<int>(DataKey.IS_AUDIO_OPEN) == 0;
        _shock = NormalSingleton<DataMgr>.Instance.Get<int>(DataKey.IS_SHOCK_OPEN) == 0;
    }

    public void OnMusicStateChange()
    {
        _music = !_music;
        NormalSingleton<DataMgr>.Instance.Set(DataKey.IS_MUSIC_OPEN, _music? 0 : 1);
        // Turning music on resumes every listed track with Play and turning it off pauses them, so
        // the tracks keep their position instead of being destroyed.
        if (_music) {
            StopAudio(false);
        }
        else {
            StopAudio(true);
        }
    }

    public void OnAudioStateChange()
    {
        _audio = !_audio;
        NormalSingleton<DataMgr>.Instance.Set(DataKey.IS_AUDIO_OPEN, _audio? 0 : 1);
    }

    public void OnShockStateChange()
    {
        _shock = !_shock;
        NormalSingleton<DataMgr>.Instance.Set(DataKey.IS_SHOCK_OPEN, _shock? 0 : 1);
    }

    public void UpdateAudioVal()
    {
        foreach (AudioSource audio in audioSourceList)
        {
            // Unity's bool check is false for destroyed components, so entries destroyed by
            // DeleteAudio stay in the list but are skipped here.
            if (audio)
            {
                audio.volume = PlayerPrefs.GetFloat("BgmVal");
            }
        }
    }

    public void DeleteAudio(string audioName)
	{
		foreach (AudioSource audio in audioSourceList)
		{
			if (audio && audio.clip.name == audioName)
			{
				Destroy(audio.gameObject);
			}
		}
	}

	public void StopAudio(bool isStop)
	{
		foreach (AudioSource audio in audioSourceList)
		{
			if (isStop && audio)
			{
                audio.Pause();
			}
			else if (audio)
			{
				audio.Play();
			}
		}
	}

	public bool AudioIsTrue(string audioName)
	{
		foreach (AudioSource audio in audioSourceList)
		{
			if (audio && audio.clip.name == audioName)
			{
				return true;
			}
		}
		return false;
	}

	public void PlayAudioActive(string audioName)
	{
		if (transform.Find(audioName) != null)
		{
			transform.Find(audioName).GetComponent<AudioSource>().Play();
		}
	}

	public void PlayAudio(string name,int type=1, bool DontDestroy = false)
	{
        // Type 0 is looping music and is skipped when _music is off; type 1 is skipped when _audio
        // is off; any other type bypasses both flags and plays as a one-shot.
        if (type == 1 && !_audio || type == 0 && !_music) {
            return;
        }
		GameObject obj = new GameObject();
        if (DontDestroy)
        {
            DontDestroyOnLoad(obj);
        }
		obj.transform.SetParent(transform);
		obj.name = name;
		audioSource = obj.AddComponent<AudioSource>();
        AudioClip audio = NormalSingleton<LoadMgr>.Instance.LoadAudio(name);
        audioSource.clip = audio;
        if (type == 0)
		{
			audioSource.loop = true;
            if (name == "BGM")
            {
                audioSource.volume = 0.5f;
            }
			audioSourceList.Add(audioSource);
			audioSource.Play();
		}
        else
        {
            audioSource.Play();
            StartCoroutine(RemoveAudio(obj, audioSource));
        }
	}

	private IEnumerator RemoveAudio(GameObject obj, AudioSource source)
	{
		if (source && obj)
		{
			// A clip of 2.5 s has its object destroyed 2.8 s after playback starts.
			yield return new WaitForSeconds(source.clip.length + 0.3f);
			Destroy(obj);
		}
	}

	private IEnumerator LoadMusic(string filepath, int type, GameObject obj)
	{
		yield return new WaitForSeconds(1);
	}

	private List<AudioSource> audioSourceList = new List<AudioSource>();
}
