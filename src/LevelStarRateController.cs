/*
 * Shows up to three stars and hides a clock icon on one level button, but only once that button
 * counts as unlocked: button 1 always, any other when the previous level's rating is nonzero.
 */
using UnityEngine;

public class LevelStarRateController : MonoBehaviour {

    public GameObject m_Star_01;
    public GameObject m_Star_02;
    public GameObject m_Star_03;
    public GameObject m_Clock;
    public int m_nCurrentLevelBtn;

    /// <summary>
    /// kStarNum is this button's own rating. Button numbers start at 1 while ratings are indexed
    /// from 0, so button 5 checks m_LevelRates[3]; a locked button keeps its clock and stars as
    /// they were.
    /// </summary>
    public void MSG_ShowStarRate(int kStarNum)
    {
        //第一关默认是解锁的
        if (m_nCurrentLevelBtn == 1)
        {
            ShowStar(kStarNum);
        }
        else
        {
            //非第一关则需要先判断前一关是否已经完成
            if (GameRunningData.m_pInstance.m_LevelRates[m_nCurrentLevelBtn - 2] == 0 )
            {
                //状态为锁 下一个
                return;
            }
            else
            {
                ShowStar(kStarNum);
            }
        }
    }

    private void ShowStar(int kStarNum)
    {
        //当解锁后 把时钟状态设置为false 并显示星级结算
        if (m_Clock != null)
        {
            m_Clock.SetActive(false);
        }

        // A rating outside 0 to 3 leaves all three stars unchanged.
        switch (kStarNum)
        {
            case 0:
                m_Star_01.SetActive(false);
                m_Star_02.SetActive(false);
                m_Star_03.SetActive(false);
                break;
            case 1:
                m_Star_01.SetActive(true);
                m_Star_02.SetActive(false);
                m_Star_03.SetActive(false);
                break;
            case 2:
                m_Star_01.SetActive(true);
                m_Star_02.SetActive(true);
                m_Star_03.SetActive(false);
                break;
            case 3:
                m_Star_01.SetActive(true);
                m_Star_02.SetActive(true);
                m_Star_03.SetActive(true);
                break;
            default:
                break;
        }
    }

}
