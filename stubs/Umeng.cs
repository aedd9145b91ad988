// Stand-in for the Umeng analytics SDK: logs each call and keeps the name of the last one.
using UnityEngine;

namespace Umeng
{
    public static class Analytics
    {
        public static string AppKey = "YOUR_UMENG_APPKEY";
        public static string ChannelId = "YOUR_CHANNEL_ID";

        /// <summary>
        /// The last call: "onResume", "onPause" or "onKillProcess"; null before any.
        /// </summary>
        public static string m_LastCall;

        public static void onResume(string kAppKey, string kChannelId)
        {
            Debug.Log("Umeng.Analytics.onResume: " + kAppKey + ", " + kChannelId);
            m_LastCall = "onResume";
        }

        public static void onPause()
        {
            Debug.Log("Umeng.Analytics.onPause");
            m_LastCall = "onPause";
        }

        public static void onKillProcess()
        {
            Debug.Log("Umeng.Analytics.onKillProcess");
            m_LastCall = "onKillProcess";
        }
    }
}
