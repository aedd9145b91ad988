/*
 * Maps GameRunningData's fields to PlayerPrefs keys and back. Each save method writes its group of
 * keys and commits them with PlayerPrefs.Save, and several finish by calling SaveCurrencyInfo so
 * the totals are stored with them. LoadProfile reads every key into a GameRunningData in one pass,
 * with a default for any key never written. Arrays are stored one key per element, with the index
 * appended to the key name.
 */
using UnityEngine;

/// <summary>
/// Saves and loads the player's profile through PlayerPrefs; every key starts with m_sSaveFile.
/// </summary>
public class ProfileManager
{
    /// <summary>
    /// Every key begins with this prefix, so changing it leaves earlier saves unread.
    /// </summary>
    public static string m_sSaveFile = "Profile_";

    private static ProfileManager m_pInstance = null;

    public static ProfileManager GetInstance()
    {
        if (m_pInstance == null)
        {
            m_pInstance = new ProfileManager();
        }
        return m_pInstance;
    }

    /// <summary>
    /// 0 is false; a key never saved reads as true.
    /// </summary>
    public bool GetBoolProfile(string kKey)
    {
        // The default of 1 makes a missing key read as true. Any stored value other than 0 is also
        // true.
        return PlayerPrefs.GetInt(kKey, 1) != 0;
    }

    public void SaveSoundByVolume(float kValue)
    {
        // Only on or off is stored: any volume above 0, such as 0.3, saves 1.
        PlayerPrefs.SetInt(m_sSaveFile + "Music", kValue > 0.0f ? 1 : 0);
        PlayerPrefs.Save();
    }

    public void SaveCurrencyInfo()
    {
        PlayerPrefs.SetInt(m_sSaveFile + "Candy", GameRunningData.m_pInstance.m_nCandyNums);
        PlayerPrefs.SetInt(m_sSaveFile + "Gem", GameRunningData.m_pInstance.m_nGemNums);
        PlayerPrefs.Save();
    }

    public void SaveGiftProfile()
    {
        PlayerPrefs.SetInt(m_sSaveFile + "GiftBought", GameRunningData.m_pInstance.m_bIsGiftBought ? 1 : 0);
        // The gift flag is committed by the Save call inside SaveCurrencyInfo.
        SaveCurrencyInfo();
    }

    public void SaveItemInfo()
    {
        SetInts("Item", GameRunningData.m_pInstance.m_ItemNums);
        SaveCurrencyInfo();
    }

    public void SaveSkillLevelInfo()
    {
        GameRunningData pData = GameRunningData.m_pInstance;
        SetInts("FenceLevel", pData.m_CurrentFenceLevels);
        SetInts("LightningLevel", pData.m_CurrentLightningLevels);
        SetInts("BuffLevel", pData.m_CurrentBuffLevels);
        // Equipped types and currency are saved along with the levels, so PlayerPrefs.Save runs
        // twice here.
        SaveSkillEquipInfo();
        SaveCurrencyInfo();
    }

    public void SaveSkillEquipInfo()
    {
        GameRunningData pData = GameRunningData.m_pInstance;
        PlayerPrefs.SetInt(m_sSaveFile + "FenceType", (int)pData.m_CurrentFenceType);
        PlayerPrefs.SetInt(m_sSaveFile + "LightningType", (int)pData.m_CurrentLightningType);
        PlayerPrefs.SetInt(m_sSaveFile + "BuffType", (int)pData.m_CurrentBuffType);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Login day and claim flag.
    /// </summary>
    public void SaveLoginInfo()
    {
        PlayerPrefs.SetInt(m_sSaveFile + "LoginDay", GameRunningData.m_pInstance.m_nCurrentDay);
        PlayerPrefs.SetInt(m_sSaveFile + "LoginGot", GameRunningData.m_pInstance.m_bIsGot ? 1 : 0);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Login day and claim flag, with the login date as "yyyy-MM-dd".
    /// </summary>
    public void SaveLoginInfo(string kDate)
    {
        // The date is written before the day and flag, and the Save in SaveLoginInfo commits all
        // three.
        PlayerPrefs.SetString(m_sSaveFile + "LoginDate", kDate);
        SaveLoginInfo();
    }

    /// <summary>
    /// The last login date as "yyyy-MM-dd", or empty if never saved.
    /// </summary>
    public string GetLoginDate()
    {
        return PlayerPrefs.GetString(m_sSaveFile + "LoginDate", string.Empty);
    }

    public void LoadProfile(GameRunningData kData)
    {
        kData.m_nCandyNums = PlayerPrefs.GetInt(m_sSaveFile + "Candy", 0);
        kData.m_nGemNums = PlayerPrefs.GetInt(m_sSaveFile + "Gem", 0);
        kData.m_bIsGiftBought = PlayerPrefs.GetInt(m_sSaveFile + "GiftBought", 0) != 0;
        // A missing day reads as 1, matching the first login day.
        kData.m_nCurrentDay = PlayerPrefs.GetInt(m_sSaveFile + "LoginDay", 1);
        kData.m_bIsGot = PlayerPrefs.GetInt(m_sSaveFile + "LoginGot", 0) != 0;
        // The "Music" key written by SaveSoundByVolume fills m_bCanChangeVolume, not m_bMusicOn.
        kData.m_bCanChangeVolume = GetBoolProfile(m_sSaveFile + "Music");

        // Stars are saved by the Game scene, one key per level index 0..95
        GetInts("LevelRate", kData.m_LevelRates);
        GetInts("Item", kData.m_ItemNums);
        GetInts("FenceLevel", kData.m_CurrentFenceLevels);
        GetInts("LightningLevel", kData.m_CurrentLightningLevels);
        GetInts("BuffLevel", kData.m_CurrentBuffLevels);

        // The types are stored as their int values, so a missing key gives the enum's 0 value.
        kData.m_CurrentFenceType = (FENCE_TYPE)PlayerPrefs.GetInt(m_sSaveFile + "FenceType", 0);
        kData.m_CurrentLightningType = (LIGHTNING_TYPE)PlayerPrefs.GetInt(m_sSaveFile + "LightningType", 0);
        kData.m_CurrentBuffType = (BUFF_TYPE)PlayerPrefs.GetInt(m_sSaveFile + "BuffType", 0);
    }

    private void SetInts(string kKey, int[] kValues)
    {
        for (int i = 0; i < kValues.Length; ++i)
        {
            // The index is appended directly: "FenceLevel" with three levels writes
            // Profile_FenceLevel0, Profile_FenceLevel1 and Profile_FenceLevel2.
            PlayerPrefs.SetInt(m_sSaveFile + kKey + i, kValues[i]);
        }
    }

    private void GetInts(string kKey, int[] kValues)
    {
        for (int i = 0; i < kValues.Length; ++i)
        {
            // The array's length decides how many keys are read, and any missing key leaves 0.
            kValues[i] = PlayerPrefs.GetInt(m_sSaveFile + kKey + i, 0);
        }
    }
}
