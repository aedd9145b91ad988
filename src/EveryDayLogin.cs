using UnityEngine;

/// <summary>
/// Moves the daily login reward on one day per calendar day and grants the day's award.
/// </summary>
public class EveryDayLogin : MonoBehaviour
{
    public static EveryDayLogin m_pInstance = null;

    public event EventResultNoParam event_refreshNotice;

    private bool m_bIsNoticed = false;

    void Awake()
    {
        m_pInstance = this;
    }

    void Start()
    {
        GameRunningData pData = GameRunningData.m_pInstance;
        string sToday = System.DateTime.Today.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
        string sLastDate = ProfileManager.GetInstance().GetLoginDate();

        // The date format sorts as it reads, so an ordinal compare finds a later day
        if (string.IsNullOrEmpty(sLastDate))
        {
            pData.m_nCurrentDay = 1;
        }
        else if (string.CompareOrdinal(sToday, sLastDate) > 0)
        {
            pData.m_nCurrentDay = pData.m_nCurrentDay % Common.TOTAL_DAYS + 1;
        }
        else
        {
            return;
        }
        pData.m_bIsGot = false;
        ProfileManager.GetInstance().SaveLoginInfo(sToday);
    }

    void Update()
    {
        // Once, on the first frame, after every Start has subscribed
        if (m_bIsNoticed)
        {
            return;
        }
        m_bIsNoticed = true;
        if (event_refreshNotice != null)
        {
            event_refreshNotice();
        }
    }

    /// <summary>
    /// Grants today's award and saves the claim; the caller sets m_bIsGot first.
    /// </summary>
    public void GetLoginRewards()
    {
        Vector2 vAward = Common.EVERYDAY_AWARDS[GameRunningData.m_pInstance.m_nCurrentDay - 1];
        MainSceneCurrencyShop.GetInstance().GetCandy((int)vAward.x);
        MainSceneCurrencyShop.GetInstance().GetGem((int)vAward.y);
        ProfileManager.GetInstance().SaveLoginInfo();
    }
}
