using UnityEngine;

/// <summary>
/// Sets the game's time scale.
/// </summary>
public static class TimeScaleToos
{
    public static void SetTimeScale(float kValue)
    {
        Time.timeScale = kValue;
    }
}
