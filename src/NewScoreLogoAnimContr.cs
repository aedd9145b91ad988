/*
 * Pauses and resumes this object's Animator by setting its speed to 0 or 1, and plays the
 * new-high-score sound through SoundController.
 */
using UnityEngine;

public class NewScoreLogoAnimContr : MonoBehaviour {

    Animator animator;
	// Use this for initialization
	void Start () 
    {
        animator = gameObject.GetComponent<Animator>();
	}
	
	void PlayAnim()
    {
        animator.speed = 1.0f;
    }

    void OnAnim_Stop()
    {
        animator.speed = 0.0f;
    }

    //当new score震动时开始播放动画
    void OnAnim_PlaySound()
    {
        SoundController.m_pInstance.PlaySoundByName("NewHighScoreIcon");
    }
}
