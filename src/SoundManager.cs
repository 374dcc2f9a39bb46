/*
 * Plays background music and sound effects through two AudioSources obtained in Init, loading
 * clips by name from a music folder under Resources and caching them. The first GetInstance
 * creates the instance and runs Init, which restores the music and effect switches from
 * PlayerPrefs and registers handlers for PLAY_BGM and PLAY_EFFECT, so those messages play sound a
 * frame after MSGCenter receives them. The switches, 1 for on and 0 for off, gate PlayBGM,
 * PlayPreBGM and each PlayEffect, and a clip stack records the music history that PlayPreBGM steps
 * back through.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager
{
    Dictionary<string, AudioClip> audioClips = new Dictionary<string, AudioClip>();
    Stack<AudioClip> bgmStack = new Stack<AudioClip>();
    AudioSource bgm;
    AudioSource eff;
    int music, effect;
    static SoundManager _instance;

    public SoundManager()
    {

    }

    public static SoundManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = new SoundManager();
            _instance.Init();
        }
        return _instance;
    }

    /// <summary>
    /// Checks the cache first; a name with no matching asset caches null as well, so that load is
    /// not retried.
    /// </summary>
    public AudioClip GetAudioClip(string name)
    {
        if (audioClips.ContainsKey(name))
            return audioClips[name];
        AudioClip clip = Resources.Load<AudioClip>("music/" + name);
        audioClips.Add(name, clip);

        return clip;
    }

    public void Init()
    {
        bgm = BGMPlayer.GetAudioSource();
        eff = EffectPlayer.GetAudioSource();
        // A missing key counts as on, so a first run starts with music and effects enabled.
        if (PlayerPrefs.HasKey("music"))
            music = PlayerPrefs.GetInt("music", 1);
        else
            music = 1;
        if (PlayerPrefs.HasKey("effect"))
            effect = PlayerPrefs.GetInt("effect", 1);
        else
            effect = 1;
        MSGCenter.GetInstance().Register(MsgDefine.PLAY_BGM, PlayBgmMsg);
        MSGCenter.GetInstance().Register(MsgDefine.PLAY_EFFECT, PlayEffectMsg);
    }

    public void PauseAll()
    {
        AudioListener.pause = true;
    }

    public void ResumAll()
    {
        AudioListener.pause = false;
    }

    public  void PauseOneSource(AudioSource s)
    {
        s.Pause();
    }

    public  void ResumOneSource(AudioSource s)
    {
        s.UnPause();
    }

    public void PauseBGM()
    {
        bgm.Pause();
    }

    public void ResumeBGM()
    {
        bgm.UnPause();
    }

    /// <summary>
    /// With a clip, this plays a one-shot at volumScale; without one, it replays the clip eff
    /// already holds.
    /// </summary>
    void PlayEffect(AudioClip clip = null, float volumScale = 1, bool loop = false)
    {
        if (effect == 1)
        {
            if (clip)
            {
                eff.PlayOneShot(clip, volumScale);
            }
            else
            {
                eff.Play();
            }
            eff.loop = loop;
        }
    }

    public void PlayEffect(string path, float volumScale = 1, bool loop = false)
    {
        if (effect == 1)
        {
            if (!string.IsNullOrEmpty(path))
            {
                AudioClip clip = GetAudioClip(path);
                eff.clip = clip;
                eff.PlayOneShot(clip,volumScale);
                eff.loop = loop;
            }
        }
    }

    public void PlayEffect(AudioSource s,string path,float volumScale = 1,bool loop = false)
    {
        if (effect == 1)
        {
            if (!string.IsNullOrEmpty(path))
            {
                AudioClip clip = GetAudioClip(path);
                s.PlayOneShot(clip);
                s.loop = loop;
            }
        }
    }

    /// <summary>
    /// Does nothing while bgm is already playing, so it never restarts the current track.
    /// </summary>
    public  void PlayBGM(bool loop = true)
    {
        if (music == 1)
        {
            if (!bgm.isPlaying)
            {
                bgm.Play();
                bgm.loop = loop;
            }
        }
    }


    /// <summary>
    /// The top of bgmStack is the track now playing, so two entries are needed: with A then B
    /// pushed, B is popped and A plays, leaving only A.
    /// </summary>
    public void PlayPreBGM()
    {
        if (music == 1)
        {
            if (bgmStack.Count > 1)
            {
                bgmStack.Pop();
                AudioClip clip = bgmStack.Peek();
                bgm.clip = clip;
                bgm.Play();
            }
        }
    }

    /// <summary>
    /// Clamps to 0..1 before setting the global listener volume; for example, 1.5 becomes 1 and
    /// -0.2 becomes 0.
    /// </summary>
    public void SetVolume(float v)
    {
        v = v > 1 ? 1 : v;
        v = v < 0 ? 0 : v;

        AudioListener.volume = v;
    }

    public void SetEffectVolume(float v)
    {

        v = v > 1 ? 1 : v;
        v = v < 0 ? 0 : v;
        if (eff != null)
            eff.volume = v;
    }

    public void SetBGMVolume(float v)
    {
        v = v > 1 ? 1 : v;
        v = v < 0 ? 0 : v;
        if (bgm != null)
            bgm.volume = v;
    }

    /// <summary>
    /// Pushes the current clip to start a fresh history, since CloseBGM empties the stack.
    /// </summary>
    public void OpenBGM()
    {
        bgm.Play();
        music = 1;
        PlayerPrefs.SetInt("music", 1);
        bgmStack.Push(bgm.clip);
    }

    public void CloseBGM()
    {
        bgm.Stop();
        music = 0;
        PlayerPrefs.SetInt("music", 0);
        bgmStack.Clear();
    }

    public bool isBGMOpen()
    {
        return Convert.ToBoolean(music);
    }

    public void OpenEffect()
    {
        effect = 1;
        PlayerPrefs.SetInt("effect", 1);
    }

    public void CloseEffect()
    {
        effect = 0;
        PlayerPrefs.SetInt("effect", 0);
    }

    public void StopEffect()
    {
        if (eff != null) {
            eff.Stop();
        }
    }

    public bool isEffectOpen()
    {
        return Convert.ToBoolean(effect);
    }

    /// <summary>
    /// Skips an empty path or one equal to BGMPlayer's BgmName; otherwise the clip is pushed onto
    /// the history even when music is off.
    /// </summary>
    void PlayBgmMsg(object data)
    {
        MicData mic = (MicData)data;
        if (mic.path != BGMPlayer.GetInstance().BgmName&&!string.IsNullOrEmpty(mic.path))
        {
            AudioClip clip = GetAudioClip(mic.path);
            bgm.clip = clip;
            this.PlayBGM(mic.loop);
            bgmStack.Push(clip);
        }
    }

    /// <summary>
    /// Plays the named clip as a one-shot at full volume, only while effects are on.
    /// </summary>
    void PlayEffectMsg(object data)
    {
        MicData mic = (MicData)data;
        if (!string.IsNullOrEmpty(mic.path))
        {
            AudioClip clip = GetAudioClip(mic.path);
            eff.clip = clip;
            this.PlayEffect(clip, 1, mic.loop);
        }
    }
}
