/*
 * Plays background music on one looping AudioSource and effects through a pool of AudioSources
 * that starts at ten; all of them sit on this GameObject, which survives scene loads. Effect calls
 * reuse the first idle source and add a new one when all are busy. Menu music is driven by a
 * timer: when it fires, one of two clips plays once, and after that clip ends Update restarts the
 * timer, so the next pick comes after a random gap of 2 to 6 seconds. PlayBg switches to looping
 * battle music and halts that cycle. BgToPlayerDie fades the music out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;

    private List<AudioSource> VfxSound;

    private AudioSource bgSource;
    public bool m_IsCanPlayEffSound;
    public bool m_IsCanPlayBgSound;
    /// <summary>
    /// 是否进行淡出删除
    /// </summary>
    private bool m_IsBgFadeOut;

    private float m_MainBgRandom = 1f;
    private Timer m_RandomPlayMainBg;
    private bool m_PlayMainBg;

    private void Awake()
    {
        // Both switches are read once at Awake; SetCanPlayEff can change the effects switch later,
        // but this class has no setter for the background switch.
        m_IsCanPlayEffSound=Singleton<SaveManager>.Instance.LoadMusicEff();
        m_IsCanPlayBgSound= Singleton<SaveManager>.Instance.LoadMusicBg();
        instance = this;
        bgSource = gameObject.AddComponent<AudioSource>();
        bgSource.playOnAwake = true;
        bgSource.loop = true;
      

        VfxSound = new List<AudioSource>();
        for (int i = 0; i < 10; i++)
        {
            AudioSource soundTemp = gameObject.AddComponent<AudioSource>();
            VfxSound.Add(soundTemp);
            VfxSound[i].playOnAwake = false;
            VfxSound[i].loop = false;
        }

        // Keeps this object alive across scene loads; the static instance points at whichever copy
        // ran Awake last.
        DontDestroyOnLoad(this);

        //随机播放背景音乐
        m_RandomPlayMainBg = new Timer(0.5f);
        m_RandomPlayMainBg.OnComplete(PlayMainBg);
    }


    /// <summary>
    /// 播放主背景
    /// </summary>
    private void PlayMainBg()
    {
        if (m_IsCanPlayBgSound == false)
            return;
        // A float between 0 and 10, where values up to 5 pick the first clip, so each clip plays
        // about half the time.
        float random = UnityEngine.Random.Range(0f, 10f);
        bgSource.clip = Resources.Load<AudioClip>( (random<=5f) ? "Sound/openingBGM1":"Sound/openingBGM2");
        // With looping off, the clip ends on its own, which lets Update restart the gap timer.
        bgSource.loop = false;
        bgSource.volume = 1f;
        bgSource.Play();
        m_PlayMainBg = true;
        // Sets the next gap of 2 to 6 seconds as the timer's duration; the timer itself stops
        // after this non-looping completion.
        m_MainBgRandom = UnityEngine.Random.Range(2f, 6f);
        m_RandomPlayMainBg.SetTimer(m_MainBgRandom);
    }


    public bool IsCanPlayEffSound()
    {
        return m_IsCanPlayEffSound;
    }

    /// <summary>
    /// 播放音效
    /// </summary>
    public void PlaySoundAsPath(string path, bool isLoop = false)
    {
        if (m_IsCanPlayEffSound == false)
            return;

        for (int i=0;i< VfxSound.Count;i++)
        {
            if(VfxSound[i].isPlaying==false)
            {
                VfxSound[i].clip = Resources.Load<AudioClip>(path);
                VfxSound[i].loop = isLoop;
                VfxSound[i].volume = 1f;
                VfxSound[i].Play();
                return;
            }
        }
        // When every pooled source is busy a new one is added, so the pool only grows.
        AudioSource sound = gameObject.AddComponent<AudioSource>();
        sound.playOnAwake = false;
        sound.loop = isLoop;
        sound.clip = Resources.Load<AudioClip>(path);

        VfxSound.Add(sound);
        sound.Play();


    }


    /// <summary>
    /// 播放音效
    /// </summary>
    public void PlaySoundAsPath(AudioClip clip)
    {
        if (m_IsCanPlayEffSound == false)
            return;

        for (int i = 0; i < VfxSound.Count; i++)
        {
            if (VfxSound[i].isPlaying == false)
            {
                VfxSound[i].clip = clip;
                VfxSound[i].loop = false;
                VfxSound[i].volume = 1f;
                VfxSound[i].Play();
                return;
            }
        }
        AudioSource sound = gameObject.AddComponent<AudioSource>();
        sound.playOnAwake = false;
        sound.loop = false;
        sound.clip = clip;

        VfxSound.Add(sound);
        sound.Play();


    }



    /// <summary>
    /// 播放随机类型的音效
    /// </summary>
    /// <param name="clips"></param>
    public void PlayRandomClip(List<AudioClip> clips)
    {
        if (m_IsCanPlayEffSound == false)
            return;
        // The int Range excludes its maximum, so the index runs from 0 to Count - 1; the list must
        // not be empty.
        int index = UnityEngine.Random.Range(0, clips.Count);

        PlaySoundAsPath(clips[index]);


    }

    public void SetCanPlayEff(bool can)
    {
        m_IsCanPlayEffSound = can;
    }

    /// <summary>
    /// 主界面音乐
    /// </summary>
    public void RandomPlayMainBg()
    {
        m_IsBgFadeOut = false;
        m_RandomPlayMainBg.Start();
        // Start resets the elapsed time, and the 0.5 second duration makes the first menu clip
        // begin half a second later.
        m_RandomPlayMainBg.SetTimer(0.5f);
    }

    /// <summary>
    /// 播放战斗场景背景
    /// </summary>
    public void PlayBg()
    {
        m_PlayMainBg = false;
        m_RandomPlayMainBg.Stop();
        if (m_IsCanPlayBgSound == false)
            return;
        // The int Range excludes its maximum, so the number is 1 or 2.
        int randomNum = UnityEngine.Random.Range(1, 3);
        bgSource.clip = Resources.Load<AudioClip>("Sound/kungfuMaster_BGM" + randomNum);
        bgSource.loop = true;
        bgSource.Play();
        // This cancels a fade but leaves the volume as it is; PlayMainBg and SetBgVolume are the
        // calls here that set it.
        m_IsBgFadeOut = false;
    }

    public void StopBg()
    {
        m_PlayMainBg = false;
        m_RandomPlayMainBg.Stop();
        bgSource.Stop();
    }


    /// <summary>
    /// 主角死亡背景音乐下降
    /// </summary>
    public void BgToPlayerDie()
    {
        m_IsBgFadeOut = true;
    }


    public void SetBgVolume(float value)
    {
        bgSource.volume = value;
    }

    /// <summary>
    /// 播放按键声音
    /// </summary>
    public void PlayBtnClick()
    {
        PlaySoundAsPath("Sound/btnClick");
    }

    public void StopAll()
    {
        for(int i=0;i < VfxSound.Count;i++)
        {
            //跳过按钮的声音，其余声音全部停止
            if (VfxSound[i].clip != null && VfxSound[i].clip.name == "btnClick")
                continue;
            VfxSound[i].Stop();
        }
    }

    private void Update()
    {
        //下降
        if(m_IsBgFadeOut==true)
        {
            // Each frame removes about 2 * deltaTime of the current volume, roughly 3% per frame
            // at 60 fps, so the volume decays toward 0 without ever reaching it exactly.
            bgSource.volume = Mathf.Lerp(bgSource.volume,0f, Time.deltaTime*2f);
        }
        m_RandomPlayMainBg.Update();
        // The timer restarts only after the menu clip has finished and while the timer is idle;
        // Start resets the elapsed time, so the next clip follows after m_MainBgRandom seconds.
        if (m_PlayMainBg==true && bgSource.isPlaying==false && m_RandomPlayMainBg.IsStart()==false)
        {
            m_RandomPlayMainBg.Start();
        }
    }

}
