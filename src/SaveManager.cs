/*
 * Persists records and audio settings through PlayerPrefs and is reached through
 * Singleton<SaveManager>.Instance. Each value has its own key with the HandMaster_ prefix. Counts
 * are stored as ints and the audio switches as 1 or 0. The int loaders return 0 for a missing key,
 * while the audio loaders default to on.
 */
using UnityEngine;

public class SaveManager : Singleton<SaveManager>
{
    /// <summary>
    /// 保存最佳分数
    /// </summary>
    public void SaveBestScore(int value)
    {
        // SetInt updates the PlayerPrefs store; Unity writes it to disk on PlayerPrefs.Save or on
        // a normal quit.
        PlayerPrefs.SetInt("HandMaster_BestScore", value);
    }

    /// <summary>
    /// 读取最高分
    /// </summary>
    public int LoadBestScore()
    {
        // Returns 0 when no score has been saved.
        return PlayerPrefs.GetInt("HandMaster_BestScore");
    }


    /// <summary>
    /// 保存最佳击杀
    /// </summary>
    public void SaveBestKill(int value)
    {
        PlayerPrefs.SetInt("HandMaster_BestKill", value);
    }

    /// <summary>
    /// 读取最高击杀
    /// </summary>
    public int LoadBestKill()
    {
        return PlayerPrefs.GetInt("HandMaster_BestKill");
    }



    /// <summary>
    /// 保存总连击数
    /// </summary>
    public void SaveAddKill(int value)
    {
        PlayerPrefs.SetInt("HandMaster_AddKill", value);
    }

    /// <summary>
    /// 读取总连击数
    /// </summary>
    public int LoadAddKill()
    {
        return PlayerPrefs.GetInt("HandMaster_AddKill");
    }


    /// <summary>
    /// 保存杀敌数
    /// </summary>
    public void SaveKilotonNum(int value)
    {
        PlayerPrefs.SetInt("HandMaster_KilotonNum", value);
    }

    /// <summary>
    /// 读取杀敌数
    /// </summary>
    public int LoadKilotonNum()
    {
        return PlayerPrefs.GetInt("HandMaster_KilotonNum");
    }



    /// <summary>
    /// 保存架招最高数
    /// </summary>
    public void SaveDefHitNum(int value)
    {
        PlayerPrefs.SetInt("HandMaster_DefHitNum", value);
    }

    /// <summary>
    /// 读取架招最高数
    /// </summary>
    public int LoadDefHitNum()
    {
        return PlayerPrefs.GetInt("HandMaster_DefHitNum");
    }

    /// <summary>
    /// 保存背景声
    /// </summary>
    public void SaveMusicBg(bool isOpen)
    {
        // The bool is stored as 1 for on and 0 for off.
        PlayerPrefs.SetInt("HandMaster_MusicBg", isOpen ? 1 : 0);
    }
   
    /// <summary>
    /// 读取Bg声
    /// </summary>
    public bool LoadMusicBg()
    {

        // A missing key means the sound is on, so a fresh install plays background music.
        if (PlayerPrefs.HasKey("HandMaster_MusicBg") == false)
        {
            return true;
        }
        else
        {
            // Any stored value other than 1 reads as off.
            return PlayerPrefs.GetInt("HandMaster_MusicBg") == 1;

        }
    }
    /// <summary>
    /// 保存特效声
    /// </summary>
    public void SaveMusicEff(bool isOpen)
    {
        PlayerPrefs.SetInt("HandMaster_MusicEff", isOpen ? 1 : 0);
    }
    /// <summary>
    /// 读取特效声
    /// </summary>
    public bool LoadMusicEff()
    {

        // As with background music, a missing key means effects are on.
        if(PlayerPrefs.HasKey("HandMaster_MusicEff")==false)
        {
            return true;
        }
        else
        {
           return PlayerPrefs.GetInt("HandMaster_MusicEff") == 1;

        }
    }
}
