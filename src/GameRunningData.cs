/// <summary>
/// The player's running state, filled from the saved profile on first use.
/// </summary>
public class GameRunningData
{
    public static GameRunningData m_pInstance = new GameRunningData();

    public int m_nCandyNums = 0;
    public int m_nGemNums = 0;
    public bool m_bIsGiftBought = false;

    // Daily login: 1-based day and whether today's award is claimed
    public int m_nCurrentDay = 1;
    public bool m_bIsGot = false;

    // Stars 0..3 for each of the 96 levels
    public int[] m_LevelRates = new int[96];

    public bool m_bMusicOn = true;
    public bool m_bSoundOn = true;
    public bool m_bCanChangeVolume = true;

    public int[] m_ItemNums = new int[Common.ITEM_COUNT];

    // Skill levels by group-1: 0 locked, 5 max
    public int[] m_CurrentFenceLevels = new int[3];
    public int[] m_CurrentLightningLevels = new int[3];
    public int[] m_CurrentBuffLevels = new int[3];

    public FENCE_TYPE m_CurrentFenceType = FENCE_TYPE.FENCE_PUMPKIN;
    public LIGHTNING_TYPE m_CurrentLightningType = LIGHTNING_TYPE.LIGHTNING_NORMAL;
    public BUFF_TYPE m_CurrentBuffType = BUFF_TYPE.BUFF_PRISONER;

    public int m_nCurrentSelectLevel = 1;
    public bool m_bIsSurvivalMode = false;

    // Window Main opens with: 0 title, 1 story mode, 2 shop, 3 upgrade
    public int m_nWhichWindow = 0;

    public GameRunningData()
    {
        ProfileManager.GetInstance().LoadProfile(this);
    }
}
