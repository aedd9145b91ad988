// Stand-in for the Tapjoy plugin's manager: the offer wall's candy award.
using UnityEngine;

public static class TapjoyManager
{
    public static event EventReminderTapJoyWindow OnReminderTapJoyWindow;

    /// <summary>
    /// The offer wall awards kCandies candies: raises OnReminderTapJoyWindow.
    /// </summary>
    public static void OfferWallAward(int kCandies)
    {
        Debug.Log("TapjoyManager.OfferWallAward: " + kCandies);
        OnReminderTapJoyWindow?.Invoke(kCandies);
    }
}
