/// <summary>
/// Buys shop items at the prices in Common.ITEM_PRICES.
/// </summary>
public class ItemStore
{
    private static ItemStore m_pInstance = null;

    public static ItemStore GetInstance()
    {
        if (m_pInstance == null)
        {
            m_pInstance = new ItemStore();
        }
        return m_pInstance;
    }

    public bool IsCurrenyEnough(ITEM_TYPE kType)
    {
        return GetRecommendCandyNum(kType) <= 0 && GetRecommendGemNum(kType) <= 0;
    }

    /// <summary>
    /// Price less the candies held: positive is the shortfall, zero or less means none.
    /// </summary>
    public int GetRecommendCandyNum(ITEM_TYPE kType)
    {
        return (int)Common.ITEM_PRICES[(int)kType].x - GameRunningData.m_pInstance.m_nCandyNums;
    }

    public int GetRecommendGemNum(ITEM_TYPE kType)
    {
        return (int)Common.ITEM_PRICES[(int)kType].y - GameRunningData.m_pInstance.m_nGemNums;
    }

    public void AddItemNum(ITEM_TYPE kType, int kNum)
    {
        GameRunningData.m_pInstance.m_ItemNums[(int)kType] += kNum;
    }

    public void ConsumeCurrency(ITEM_TYPE kType)
    {
        GameRunningData.m_pInstance.m_nCandyNums -= (int)Common.ITEM_PRICES[(int)kType].x;
        GameRunningData.m_pInstance.m_nGemNums -= (int)Common.ITEM_PRICES[(int)kType].y;
    }
}
