using UnityEngine;

/// <summary>
/// Logging through Debug.Log.
/// </summary>
public static class MyDebug
{
    public static void Log(object kMsg)
    {
        Debug.Log(kMsg);
    }
}
