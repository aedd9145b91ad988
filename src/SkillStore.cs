using UnityEngine;

/// <summary>
/// Checks and pays skill upgrade prices; the price last checked is the one paid.
/// </summary>
public class SkillStore
{
    private static SkillStore m_pInstance = null;

    // x candies, y gems of the last checked upgrade
    private Vector2 m_NeedCurrency;

    public static SkillStore GetInstance()
    {
        if (m_pInstance == null)
        {
            m_pInstance = new SkillStore();
        }
        return m_pInstance;
    }

    /// <summary>
    /// Keeps the price of the skill's next level (kGroup 1..3) and tells whether it is affordable.
    /// </summary>
    public bool IsCurrencyEnough(SKILL_TYPE kType, int kGroup)
    {
        GameRunningData pData = GameRunningData.m_pInstance;
        switch (kType)
        {
            case SKILL_TYPE.SKILL_FENCE:
                m_NeedCurrency = Common.FENCE_UPGRADE_NEED_CURRENCY[kGroup - 1, Mathf.Min(pData.m_CurrentFenceLevels[kGroup - 1], 4)];
                break;
            case SKILL_TYPE.SKILL_LIGHTNING:
                m_NeedCurrency = Common.LIFHTNING_UPGRADE_NEED_CURRENCY[kGroup - 1, Mathf.Min(pData.m_CurrentLightningLevels[kGroup - 1], 4)];
                break;
            case SKILL_TYPE.SKILL_BUFF:
                m_NeedCurrency = Common.BUFF_UPGRADE_NEED_CURRENCY[kGroup - 1, Mathf.Min(pData.m_CurrentBuffLevels[kGroup - 1], 4)];
                break;
        }
        return GetRecommendCandyNum() <= 0 && GetRecommendGemNum() <= 0;
    }

    /// <summary>
    /// Kept price less the candies held: positive is the shortfall.
    /// </summary>
    public int GetRecommendCandyNum()
    {
        return (int)m_NeedCurrency.x - GameRunningData.m_pInstance.m_nCandyNums;
    }

    public int GetRecommendGemNum()
    {
        return (int)m_NeedCurrency.y - GameRunningData.m_pInstance.m_nGemNums;
    }

    public void ConsumeCurrency()
    {
        GameRunningData.m_pInstance.m_nCandyNums -= (int)m_NeedCurrency.x;
        GameRunningData.m_pInstance.m_nGemNums -= (int)m_NeedCurrency.y;
    }
}
