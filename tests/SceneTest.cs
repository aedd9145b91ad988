using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a new player with an empty profile and builds its scene with the example's
/// scene code, as the start does.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        PlayerLoop.Reset("Main");
        PlayerLoop.SceneBuilder = Scenes.Build;
        PlayerPrefs.DeleteAll();
        GameRunningData.m_pInstance = new GameRunningData();
        PGIAPManager.m_pIns.m_bAnswerPaid = false;
        PGIAPManager.m_pIns.m_bStoreUnreachable = false;
        // The ad stand-in keeps its cached ad and open screen across tests: use them up.
        if (ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default))
            ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
        ChartboostSDK.Chartboost.close();
    }

    protected static GameRunningData Data { get { return GameRunningData.m_pInstance; } }

    /// <summary>Builds Main and runs past the 0.5 s startup.</summary>
    protected static void StartMain()
    {
        Scenes.BuildMain();
        PlayerLoop.Run(0.6f);
    }

    protected static void StartGame()
    {
        Scenes.BuildMain();
        PlayerLoop.Step();
        Application.LoadLevel("Game");
        PlayerLoop.Run(0.1f);
    }

    protected static GameObject Obj(string kName)
    {
        foreach (GameObject pObject in PlayerLoop.Objects)
        {
            if (pObject.name == kName)
                return pObject;
        }
        return null;
    }

    protected static T Get<T>(string kName = null) where T : Component
    {
        return Obj(kName ?? typeof(T).Name).GetComponent<T>();
    }

    protected static bool Shown(string kName)
    {
        return Obj(kName).activeSelf;
    }

    protected static string Text(string kName)
    {
        return Get<UILabel>(kName).text;
    }

    /// <summary>True while a source on the object plays the clip.</summary>
    protected static bool Playing(string kObject, string kClip)
    {
        foreach (AudioSource pSource in Obj(kObject).GetComponents<AudioSource>())
        {
            if (pSource.isPlaying && pSource.clip.name == kClip)
                return true;
        }
        return false;
    }

    /// <summary>What the scripts print while the action runs.</summary>
    protected static string Logged(Action kAction)
    {
        TextWriter kOut = Console.Out;
        StringWriter kLog = new StringWriter();
        Console.SetOut(kLog);
        try
        {
            kAction();
        }
        finally
        {
            Console.SetOut(kOut);
        }
        return kLog.ToString();
    }

    /// <summary>Through the menu as the player taps it, with today's reward claimed: mode select is open.</summary>
    protected static MainGameUIController OpenModeSelect()
    {
        StartMain();
        Get<EveryDayUIController>().OnClick_GetLoginReward();
        MainGameUIController pMain = Get<MainGameUIController>();
        pMain.OnClick_PlayGame();
        return pMain;
    }
}
