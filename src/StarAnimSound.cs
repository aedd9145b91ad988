/*
 * Plays one of three star sounds, left, middle or right, through SoundController by clip name.
 */
using UnityEngine;

public class StarAnimSound : MonoBehaviour
{
    void PlayLeftStarSound()
    {
        SoundController.m_pInstance.PlaySoundByName("Star1");
    }

    void PlayMiddleStarSound()
    {
        SoundController.m_pInstance.PlaySoundByName("Star2");
    }

    void PlayRightStarSound()
    {
        SoundController.m_pInstance.PlaySoundByName("Star3");
    }
}
