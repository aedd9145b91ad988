/// <summary>
/// Adds candies and gems to the player's totals and saves them.
/// </summary>
public class MainSceneCurrencyShop
{
    private static MainSceneCurrencyShop m_pInstance = null;

    public static MainSceneCurrencyShop GetInstance()
    {
        if (m_pInstance == null)
        {
            m_pInstance = new MainSceneCurrencyShop();
        }
        return m_pInstance;
    }

    public void GetCandy(int kNum)
    {
        GameRunningData.m_pInstance.m_nCandyNums += kNum;
        ProfileManager.GetInstance().SaveCurrencyInfo();
    }

    public void GetGem(int kNum)
    {
        GameRunningData.m_pInstance.m_nGemNums += kNum;
        ProfileManager.GetInstance().SaveCurrencyInfo();
    }
}
