/*
 * A persistent audio player reached through the static Instance. One looping source plays
 * background music, and each sound effect gets a new AudioSource on the same object, removed after
 * its clip length. Sound, music and volume settings are read from PlayerPrefsTools in Start; until
 * then isSound is false, so effects played earlier are skipped. Awake must have run before the
 * static PlayButtonSound is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlaySoundManager : MonoBehaviour
{
    public static PlaySoundManager Instance;
    private GameObject audioObj;
    private AudioSource Sound;
    private bool isSound;
    private bool isMusic;
    private float volume = 1f;
    
    private void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
        // A listener is added only when the scene has none, since Unity expects a single
        // AudioListener.
        if (FindObjectOfType<AudioListener>() == null)
        {
            gameObject.AddComponent<AudioListener>();
        }
        audioObj = gameObject;
        // This first source is kept in Sound and used only for music.
        Sound = audioObj.AddComponent<AudioSource>();
    }

    void Start()
    {
        volume = PlayerPrefsTools.GetFloat(PlayerPrefsTools.Option_Volume, 1);
        isSound = PlayerPrefsTools.GetBool(PlayerPrefsTools.Option_Sound, true);
        // This local hides the field; SetMusic stores it into isMusic.
        bool isMusic = PlayerPrefsTools.GetBool(PlayerPrefsTools.Option_Music, true);
        SetMusic(isMusic);
    }
    

    //播放音效
    public AudioSource PlayAudio(string audioName, int mainland = -1)
    {
        return PlayAudio(ResourceManager.LoadMusic(audioName, mainland));
    }

    //播放音效
    public AudioSource PlayAudio(AudioClip audioClip)
    {
        // With effects switched off, nothing is created and null is returned, so callers must
        // check before using the source.
        if (!isSound)
        {
            return null;
        }
        AudioSource sound = audioObj.AddComponent<AudioSource>();
        sound.clip = audioClip;
        sound.volume = volume;
        sound.Play();

        // Each effect's source is removed once its clip length has passed. Volume changes made
        // afterwards do not reach effects already playing.
        StartCoroutine(WaitDestroyAudio(sound.clip.length, sound));
        return sound;
    }
   

    //播放背景音乐
    public void PlayMusic(string audioName,int mainlandID = -1)
    {
        // The new clip plays only while music is switched on; SetMusic(true) plays it later.
        Sound.clip = ResourceManager.LoadMusic(audioName, mainlandID);
        Sound.loop = true;
        Sound.volume = volume;
        if (isMusic)
        {
            Sound.Play();
        }
    }


    //背景音乐开关
    public void SetMusic(bool isOpen)
    {
        isMusic = isOpen;
        if (isMusic)
        {
            Sound.Play();
        }
        else
        {
            Sound.Pause();
        }
        Sound.volume = volume;
    }

    //音效开关
    public void SetSound(bool isOpen)
    {
        // Only effects started later are affected; those already playing run to their end.
        isSound = isOpen;
    }


    //音量大小
    public void SetVolume(float value)
    {
        // The music volume changes at once and the value is saved; only effects started afterwards
        // use it.
        volume = value;
        Sound.volume = value;
        PlayerPrefsTools.SetData(PlayerPrefsTools.Option_Volume, value);
    }

    //销毁音效
    public IEnumerator WaitDestroyAudio(float time, AudioSource audioSource)
    {
        yield return new WaitForSeconds(time);
        Destroy(audioSource);
    }


    //提前销毁音效
    public void DestroyAudio(AudioSource audioSource)
    {
        // Ends an effect before its timed removal.
        Destroy(audioSource);
    }

    /// <summary>
    /// 获取音乐片段
    /// </summary>
    public AudioClip GetClip(string audioName, int mainlandId = -1)
    {
        return ResourceManager.LoadMusic(audioName, mainlandId);
    }

    /// <summary>
    /// 播放按钮音效
    /// </summary>
    public static void PlayButtonSound()
    {
        // Relies on Instance, which is set in Awake.
        Instance.PlayAudio("ButtonClick");
    }

}
