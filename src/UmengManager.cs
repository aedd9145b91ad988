using UnityEngine;

public class UmengManager : MonoBehaviour {

	void Awake()
	{
        DontDestroyOnLoad(transform.gameObject);
        Umeng.Analytics.onResume(Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId);
	}
	
	/**
	 * 应用被暂停的时候，会调用该方法，例如home按键，关机
	 */
    private bool isPause = true;
	/// <summary>
	/// Ignores Unity's pause argument and flips isPause on every call, so the first call reports a
	/// pause, the next a resume, and so on.
	/// </summary>
	void OnApplicationPause()
	{
        if (isPause)
        {
            Umeng.Analytics.onPause();
        }
        else
        {
            Umeng.Analytics.onResume(Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId);
        }

        isPause = !isPause;
	}
	
	
	/**
	 * 应用被成功杀死的会调用此方法，但无法精确控制何时被杀死，因此onKillProcess仅供参考
	 */
	void OnApplicationQuit()
	{
        Umeng.Analytics.onKillProcess();
	}
}
