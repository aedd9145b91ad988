/*
 * Builds placeholder objects for the two levels. Build picks a scene by level name. BuildMain and
 * BuildGame create each controller through Add, set the cross-references the scripts need by hand,
 * then call Fill to give every still-empty public scene-object field a new object. Hide then
 * deactivates the windows that start closed. Order matters: hand-set fields must be assigned
 * before Fill, because Fill only fills nulls. Hide must come after Fill, because the objects it
 * hides are often made by Fill. Clip arrays are built from name lists with a fixed length per
 * scene.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the Main and Game scenes as their scene files would hold them, with blank placeholders
/// for art: each controller on an object named after its class, each inspector field the code
/// reads on an object named after the field (arrays as field[i]).
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Each name becomes a 1-second AudioClip in this order, and the sound controller receives them
    /// as its m_SoundArray.
    /// </summary>
    static readonly string[] MAIN_SOUNDS = { "Logo_Zombie", "Button_Click", "Button_Fail", "Star3_Light", "Window_Prize_Money", "Equip" };
    static readonly string[] GAME_SOUNDS = { "Star1", "Star2", "Star3", "NewHighScoreIcon", "hitzombie", "hitzombie2", "hitzombie3",
        "BLOOD&Explosion_1", "BLOOD&Explosion_2", "Kid_Cry", "Kid_Noplease" };
    /// <summary>
    /// These clips are given 5 seconds each, unlike the 1-second game sounds.
    /// </summary>
    static readonly string[] PERSIST_SOUNDS = { "Persist_01", "Persist_02", "Persist_03" };

    public static void Build(string kLevel)
    {
        // Any level name other than "Game" builds Main, including names that match no scene.
        if (kLevel == "Game")
            BuildGame();
        else
            BuildMain();
    }

    public static void BuildMain()
    {
        // Only these two controllers are checked for an existing object. Every other controller is
        // created anew on each build.
        Kept<VolumeController>();
        Kept<UmengManager>();
        Add<EveryDayLogin>();
        AddMusic();
        MainSceneSoundController pSound = Add<MainSceneSoundController>();
        // The controller gets three AudioSources on its own object before its clips are set.
        Sources(pSound);
        pSound.m_SoundArray = Clips(MAIN_SOUNDS, 1f);

        ShopUIController pShop = Add<ShopUIController>();
        // An empty prefix makes the object names the bare field names. m_Currency gets 2 elements
        // instead of Fill's default of 3.
        Fill(pShop, "", ("m_Currency", 2));
        UpgradeUIController pUpgrade = AddUpgrade();
        CurrencyUIController pCurrency = Add<CurrencyUIController>();
        Fill(pCurrency, "");
        // These windows exist only after Fill, so hiding them has to come after it.
        Hide(pCurrency.m_MysteryGiftWindow, pCurrency.m_ReminderWindow, pCurrency.m_RecommendItemWin, pCurrency.m_SpecialSprite,
            pCurrency.m_ReminderFailWindow, pCurrency.m_ProcessingWindow, pCurrency.m_NothingRestoreWindow,
            pCurrency.m_CannotConnectToStoreWindow, pCurrency.m_RestoreSuccessWindow);

        MainGameUIController pMain = Add<MainGameUIController>();
        // The three panels are wired before Fill, so Fill leaves these fields alone and they point
        // at the controllers built above.
        pMain.m_ShopUIController = pShop.gameObject;
        pMain.m_UpgradeUIController = pUpgrade.gameObject;
        pMain.m_CurrencyUIController = pCurrency.gameObject;
        pMain.m_LevelButtons = new GameObject[96];
        for (int i = 0; i < 96; ++i)
        {
            string kName = "m_LevelButtons[" + i + "]";
            // Each of the 96 buttons gets its own controller with a 1-based level number: index 0
            // is level 1 and index 95 is level 96.
            LevelStarRateController pLevel = Make<LevelStarRateController>(kName);
            pLevel.m_nCurrentLevelBtn = i + 1;
            // The prefix makes names unique per button. For example, button 0's first star becomes
            // "m_LevelButtons[0].m_Star_01".
            Fill(pLevel, kName + ".");
            Hide(pLevel.m_Star_01, pLevel.m_Star_02, pLevel.m_Star_03);
            pMain.m_LevelButtons[i] = pLevel.gameObject;
        }
        // The Animator is made first and the logo script is added to the same object, so the
        // snapshot reports its animator state under "m_Logo".
        pMain.m_Logo = Make<Animator>("m_Logo").gameObject;
        pMain.m_Logo.AddComponent<LogoAnimContr>();
        pMain.m_StaffList = Make<Animator>("m_StaffList").gameObject;
        // The tween's object is named m_SetPanel, and m_SetPanel is set to its transform, so both
        // fields refer to one object. The tween target is 150 units up.
        pMain.m_TweenPos = Make<TweenPosition>("m_SetPanel");
        pMain.m_TweenPos.to = new Vector3(0f, 150f, 0f);
        pMain.m_SetPanel = pMain.m_TweenPos.transform;
        // m_Chapters is made 4 long. Other arrays on this controller get the default 3.
        Fill(pMain, "", ("m_Chapters", 4));
        Hide(pMain.windowMain, pMain.windowSelectSceneBG, pMain.windowSelectModeScene, pMain.windowSroryMode, pMain.windowShop, pMain.windowBG_Items,
            pMain.windowUpgade, pMain.windowCurrencyShop, pMain.windowSurvivalModeLocked, pMain.BgCollider, pMain.m_RedLineWithVolumeSwitch,
            pMain.m_StaffList, pMain.m_SkillRedNotice, pMain.m_ShopBtnRedNotice, pMain.m_WinExit);

        SetTweenUIController pTween = Add<SetTweenUIController>();
        pTween.m_bgTarget = pMain.m_SetPanel;
        pTween.m_TargetHeight = new GameObject("m_TargetHeight").transform;
        Fill(pTween, "");
        // The buttons are stacked under the set panel 40 units apart, starting at -30. With three
        // buttons they sit at y -30, -70 and -110.
        for (int i = 0; i < pTween.m_Btns.Length; ++i)
        {
            pTween.m_Btns[i].transform.parent = pMain.m_SetPanel;
            pTween.m_Btns[i].transform.localPosition = new Vector3(0f, -30f - 40f * i, 0f);
        }

        EveryDayUIController pEveryDay = Add<EveryDayUIController>();
        // These fields reuse the main controller's windows rather than letting Fill create
        // separate objects.
        pEveryDay.m_ModeSlectWindow = pMain.windowSelectModeScene;
        pEveryDay.m_LevelSelectWindow = pMain.windowSroryMode;
        pEveryDay.m_WinSlecetSceneBG = pMain.windowSelectSceneBG;
        pEveryDay.m_TreasureBtn = pMain.treasureButton;
        // The three per-day arrays get one element for each login day (TOTAL_DAYS, which is 7).
        Fill(pEveryDay, "", ("m_LoginRewardslbl", Common.TOTAL_DAYS), ("m_daySpriteBG", Common.TOTAL_DAYS), ("m_OkFlag", Common.TOTAL_DAYS));
        Hide(pEveryDay.m_EveryDayLoginWindow, pEveryDay.m_RedNotice, pEveryDay.m_TreasureLit, pEveryDay.m_WindowLit);
        // Hide is given the array itself through params, so every day's flag starts hidden.
        Hide(pEveryDay.m_OkFlag);

        HelpUIController pHelp = Add<HelpUIController>();
        pHelp.m_WinMain = pMain.windowMain;
        pHelp.m_Logo = pMain.m_Logo;
        Fill(pHelp, "");
        Hide(pHelp.m_WinHelp, pHelp.m_TipsPanel);
        SetAtlasPixelSize pAtlas = Add<SetAtlasPixelSize>();
        // The help pixel size is set before Fill. Fill skips non-object fields in any case.
        pAtlas.m_fHelpPixelSize = 0.5f;
        Fill(pAtlas, "");

        Add<TestPosition>();
        TestOverlap pOverlap = Add<TestOverlap>();
        Fill(pOverlap, "");
        for (int i = 0; i < 3; ++i)
            Make<Collider>("Collider[" + i + "]").transform.position = new Vector3(5f * i, 0f, 0f);
        TestPlayTween pPlayTween = Add<TestPlayTween>();
        pPlayTween.m_MainWindow = pMain.windowMain;
        pPlayTween.m_TweenTarget = pMain.m_SetPanel.gameObject;
        pPlayTween.m_TweenPos = pMain.m_TweenPos;
    }

    public static void BuildGame()
    {
        AddMusic();
        SoundController pSound = Add<SoundController>();
        Sources(pSound);
        pSound.m_SoundArray = Clips(GAME_SOUNDS, 1f);
        PersistSoundController pPersist = Add<PersistSoundController>();
        Sources(pPersist);
        pPersist.m_SoundArray = Clips(PERSIST_SOUNDS, 5f);
        Add<GameUIController>();
        Fill(Add<ShopUIController>(), "", ("m_Currency", 2));
        AddUpgrade();
        // The zombie script shares its object with an Animator, so the snapshot shows its
        // animation flags.
        Make<Animator>("ZombieBase").gameObject.AddComponent<ZombieBase>();
        Add<StarAnimSound>();
        Make<Animator>("NewScoreLogoAnimContr").gameObject.AddComponent<NewScoreLogoAnimContr>();
    }

    static void AddMusic()
    {
        MusicController pMusic = Add<MusicController>();
        pMusic.gameObject.AddComponent<AudioSource>();
        // Six music clips, Music_0 to Music_5, are made 60 seconds long each.
        pMusic.m_MusicArray = Clips("Music_", 6, 60f);
    }

    static void Sources(MonoBehaviour kOwner)
    {
        // Each owner gets three sources, which the snapshot reports as sound0 to sound2.
        for (int i = 0; i < 3; ++i)
            kOwner.gameObject.AddComponent<AudioSource>();
    }

    static UpgradeUIController AddUpgrade()
    {
        UpgradeUIController pUpgrade = Add<UpgradeUIController>();
        // The shaders are named so the snapshot's "shader" lines show which one a sprite uses.
        pUpgrade.GrayShader = new Shader("GrayShader");
        pUpgrade.NormalShader = new Shader("NormalShader");
        // These lengths override the default of 3: 9 for the two notice arrays and 2 for the
        // currency arrays.
        Fill(pUpgrade, "", ("m_RedNotice", 9), ("m_BgShinningFrame", 9), ("m_Currency", 2), ("m_TotalCurrency", 2));
        Hide(pUpgrade.windowUpgradeMax, pUpgrade.windowLevelNoSatis, pUpgrade.windowLevelUpgradeInfo, pUpgrade.windowUpgradeSuccess);
        Hide(pUpgrade.m_RedNotice);
        Hide(pUpgrade.m_BgShinningFrame);
        // The three skill button arrays were left 3 long by Fill. They are spread over rows at y
        // 2, 1 and 0, one column per index.
        for (int i = 0; i < 3; ++i)
        {
            pUpgrade.m_FenceUpgradeSprite[i].transform.position = new Vector3(i, 2f, 0f);
            pUpgrade.m_LightningUpgradeBtns[i].transform.position = new Vector3(i, 1f, 0f);
            pUpgrade.m_BuffUpgradeBtns[i].transform.position = new Vector3(i, 0f, 0f);
        }
        return pUpgrade;
    }

    static T Add<T>() where T : MonoBehaviour, new()
    {
        // The object is named after the script type, which is the name Execute and Kept look it up
        // by.
        return Make<T>(typeof(T).Name);
    }

    /// <summary>Kept across scene loads: made once.</summary>
    static void Kept<T>() where T : MonoBehaviour, new()
    {
        // The scan is by object name, so any object named after the type counts as present.
        foreach (GameObject pObject in PlayerLoop.Objects)
        {
            if (pObject.name == typeof(T).Name)
                return;
        }
        Add<T>();
    }

    static T Make<T>(string kName) where T : Component, new()
    {
        return new GameObject(kName).AddComponent<T>();
    }

    static AudioClip[] Clips(string[] kNames, float kLength)
    {
        // Every clip gets the same length.
        return Array.ConvertAll(kNames, kName => new AudioClip(kName, kLength));
    }

    static AudioClip[] Clips(string kPrefix, int kCount, float kLength)
    {
        string[] kNames = new string[kCount];
        // A prefix of "Music_" with a count of 3 gives Music_0, Music_1 and Music_2.
        for (int i = 0; i < kCount; ++i)
            kNames[i] = kPrefix + i;
        return Clips(kNames, kLength);
    }

    static void Hide(params GameObject[] kObjects)
    {
        foreach (GameObject pObject in kObjects)
            pObject.SetActive(false);
    }

    /// <summary>
    /// Gives each empty public field that holds a scene object (a GameObject, a Transform, a
    /// widget, or an array of them) a new object named after the field; arrays are 3 long unless
    /// named in kLengths.
    /// </summary>
    static void Fill(MonoBehaviour kOwner, string kPrefix, params (string, int)[] kLengths)
    {
        // Lengths are looked up by the bare field name, so the prefix does not affect them.
        Dictionary<string, int> kSizes = new Dictionary<string, int>();
        foreach ((string kField, int nLength) in kLengths)
            kSizes[kField] = nLength;
        foreach (FieldInfo kField in kOwner.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            Type kType = kField.FieldType.IsArray ? kField.FieldType.GetElementType() : kField.FieldType;
            // Fields that already hold a value are skipped, as are fields whose element type is
            // neither GameObject nor a Component, such as numbers and strings.
            if (kField.GetValue(kOwner) != null || (kType != typeof(GameObject) && !typeof(Component).IsAssignableFrom(kType)))
                continue;
            string kName = kPrefix + kField.Name;
            if (!kField.FieldType.IsArray)
            {
                kField.SetValue(kOwner, Make(kType, kName));
                continue;
            }
            int nLength;
            // Without an entry in kLengths an array is 3 long. ("m_Currency", 2) gives objects
            // named m_Currency[0] and m_Currency[1].
            Array kArray = Array.CreateInstance(kType, kSizes.TryGetValue(kField.Name, out nLength) ? nLength : 3);
            for (int i = 0; i < kArray.Length; ++i)
                kArray.SetValue(Make(kType, kName + "[" + i + "]"), i);
            kField.SetValue(kOwner, kArray);
        }
    }

    /// <summary>
    /// A GameObject field gets the object itself, and a Transform field gets its built-in
    /// transform. Any other component type is known only at run time, so AddComponent&lt;T&gt; is
    /// called through reflection with the type filled in.
    /// </summary>
    static object Make(Type kType, string kName)
    {
        GameObject pObject = new GameObject(kName);
        if (kType == typeof(GameObject))
            return pObject;
        if (kType == typeof(Transform))
            return pObject.transform;
        return typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(kType).Invoke(pObject, null);
    }
}
