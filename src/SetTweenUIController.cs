/*
 * Every frame shows or hides the settings buttons by comparing their world height with a target
 * marker, and resizes the background sprite to follow a moving target.
 */
using UnityEngine;

/// <summary>
/// 主界面设置窗口动画的控制 以背景的目标高度为参考值
/// 有移动就刷新背景高度
/// 按钮进入背景范围显示 超出范围隐藏
/// </summary>
public class SetTweenUIController : MonoBehaviour {

    public GameObject[] m_Btns;
    public UISprite m_BG;
    public Transform m_bgTarget;
    public Transform m_TargetHeight;

    private void CheckVisible()
    {
        for (int i = 0; i < m_Btns.Length; ++i)
        {
            if (m_Btns[i].activeSelf)
            {
                if (m_Btns[i].transform.position.y <= m_TargetHeight.position.y)
                {
                    m_Btns[i].SetActive(false);
                }
            }
            else
            {
                if (m_Btns[i].transform.position.y >= m_TargetHeight.position.y)
                {
                    m_Btns[i].SetActive(true);
                }
            }
        }
    }

    private void CheckBGHeight()
    {
        // Height is the target's local y truncated to an int plus 60, so a y of 140.7 gives 200.
        m_BG.height = (int)(m_bgTarget.transform.localPosition.y) + 60;
    }
    void Update()
    {
        CheckVisible();
        CheckBGHeight();
    }
}
