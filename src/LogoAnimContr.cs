/*
 * Drives this object's Animator through two bool parameters: Awake grabs it and starts the run
 * state, OnAnimStay swaps to finished, and a sound hook forwards clip names to
 * MainSceneSoundController.
 */
using UnityEngine;

public class LogoAnimContr : MonoBehaviour 
{
    Animator m_logoAnimator;

	// Use this for initialization
	void Awake () 
    {
        m_logoAnimator = gameObject.GetComponent<Animator>();

        AnimBegin();
	}
	
    public void AnimBegin()
    {
        gameObject.SetActive(true);
        // Each switch clears one flag before raising the other, so run and finished are not both
        // left true.
        m_logoAnimator.SetBool("finished", false);
        m_logoAnimator.SetBool("run", true);
    }

    public void OnAnimStay()
    {
        m_logoAnimator.SetBool("run", false);
        m_logoAnimator.SetBool("finished", true);

        Debug.Log("OnAnimation Stay");
    }

    //动画播放到震动地面时播放震动音效
    void OnAnim_PlaySound(string kSoundName)
    {
        MainSceneSoundController.m_pInstance.PlaySoundByName(kSoundName);
    }
}
