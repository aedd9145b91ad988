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
	/// Reports what Unity passes: a pause when kPauseStatus is true, else a resume (Unity also
	/// calls it once at startup with false).
	/// </summary>
	void OnApplicationPause(bool kPauseStatus)
	{
        isPause = kPauseStatus;
        if (isPause)
        {
            Umeng.Analytics.onPause();
        }
        else
        {
            Umeng.Analytics.onResume(Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId);
        }
	}
	
	
	/**
	 * 应用被成功杀死的会调用此方法，但无法精确控制何时被杀死，因此onKillProcess仅供参考
	 */
	void OnApplicationQuit()
	{
        Umeng.Analytics.onKillProcess();
	}
}
