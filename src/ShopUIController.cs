/*
 * Fills the item shop's count, price and currency labels and buys one item at a time through
 * ItemStore, saving through ProfileManager. On Start it offers its count of affordable item types
 * as the menu's shop badge source, and in the Game scene as the in-game one.
 */
using UnityEngine;

public class ShopUIController : MonoBehaviour 
{
    public UILabel[] m_ItemNums;
    public UILabel[] m_ItemCandyPrices;
    public UILabel[] m_ItemGemPrices;
    public UILabel[] m_Currency;

    public static Delegate_ShowRecommendWin delegate_ShowRecommendWin;

    //立牌显示
    public delegate void Delegate_ShowRecommendWin(CurrencyUIController.BUY_ITEM_TYPE kNeedType, int kNeedNum);

    //文本前缀
    private string m_CurrenyPreX = "x ";


    /// <summary>
    /// Loops over m_ItemNums.Length, so the price label arrays, GameRunningData.m_ItemNums and
    /// ITEM_PRICES need at least that many entries; each price's x is candy and y is gem, and
    /// m_Currency holds candy at 0 and gem at 1.
    /// </summary>
    public void MSG_InitItemUIInfo()
    {
        for (int i = 0; i < m_ItemNums.Length; ++i)
        {
            m_ItemNums[i].text = GameRunningData.m_pInstance.m_ItemNums[i].ToString();
            m_ItemCandyPrices[i].text = m_CurrenyPreX + Common.ITEM_PRICES[i].x;
            m_ItemGemPrices[i].text = m_CurrenyPreX + Common.ITEM_PRICES[i].y;
        }
        m_Currency[0].text = m_CurrenyPreX + GameRunningData.m_pInstance.m_nCandyNums;
        m_Currency[1].text = m_CurrenyPreX + GameRunningData.m_pInstance.m_nGemNums;
    }

    /// <summary>
    /// 刷新商店界面的糖果和钻石显示
    /// </summary>
    private void RefreshShopUIInfo()
    {
        MSG_InitItemUIInfo();
    }

    /// <summary>
    /// 购买要求
    /// 1.购买的货币类型所需数量小于货币
    /// </summary>
    /// <param name="kItemType"></param>
    public void OnClick_BuyItem(ITEM_TYPE kItemType)
    {
        //检查购买货币是否满足
        if (ItemStore.GetInstance().IsCurrenyEnough(kItemType) == false)
        {
            // Reached when ItemStore reports too little currency. Candy is tried first, so a gem
            // amount is offered only when the candy need is zero or negative.
            int kRecommendCandyNum = ItemStore.GetInstance().GetRecommendCandyNum(kItemType);
            int kRecommendGemNum = ItemStore.GetInstance().GetRecommendGemNum(kItemType);
            UnityEngine.Debug.Log("所需的糖果数量 : " + kRecommendCandyNum + "所需钻石数量 : " + kRecommendGemNum);

            //货币需求比较特殊 购买物品的价格只会有一种货币类型 且 所需数量一定为正 负值表示不需要
            if (kRecommendCandyNum > 0)
            {
                if (delegate_ShowRecommendWin != null)
                {
                    delegate_ShowRecommendWin(CurrencyUIController.BUY_ITEM_TYPE.CANDY, kRecommendCandyNum);
                }
            }
            else if (kRecommendCandyNum <= 0 && kRecommendGemNum > 0)
            {
                if (delegate_ShowRecommendWin != null)
                {
                    delegate_ShowRecommendWin(CurrencyUIController.BUY_ITEM_TYPE.GEM, kRecommendGemNum);
                }
            }


            MainSceneSoundController.m_pInstance.PlaySoundByName("Button_Fail");
            UnityEngine.Debug.Log("少侠出门左转不送~");
            return;
        }

        //购买物品
        ItemStore.GetInstance().AddItemNum(kItemType, 1);
        //减去对应货币
        ItemStore.GetInstance().ConsumeCurrency(kItemType);
        //刷新商店界面信息
        RefreshShopUIInfo();
        //在保存
        ProfileManager.GetInstance().SaveItemInfo();
        
        // Reached after the item is added, its price taken, the labels redrawn and the profile
        // saved, in that order, so the save holds both changes.
        MainSceneSoundController.m_pInstance.PlaySoundByName("Button_Click");
    }

    /// <summary>
    /// 这个方法是供MainGameUIContorller回调 检查是不是有可以购买的塔层的
    /// 比较消耗性能 但是不加上会影响 菜单界面打开的速度
    /// </summary>
    /// <returns></returns>
    public int GetCanBuyItemTypeCount()
    {
        // An item counts only when both currencies cover its two prices; with 100 candy and 5
        // gems, prices (80, 0) and (0, 10) give 1.
        int kCount = 0;
        int kCandyNum = GameRunningData.m_pInstance.m_nCandyNums;
        int kGemNum = GameRunningData.m_pInstance.m_nGemNums;
        for (int i = 0; i < Common.ITEM_COUNT; ++i)
        {
            int kNumCandy = (int)Common.ITEM_PRICES[i].x;
            int kNumGem = (int)Common.ITEM_PRICES[i].y;

            //每个类型的物品价格要同时满足的才算多一个塔层类型 这里写的有些狗血 如果遇到价格综合了
            //两种cost类型就需要大改了
            if (kCandyNum >= kNumCandy && kGemNum >= kNumGem)
            {
                kCount++;
            }
        }
        return kCount;
    }


    void RegisterEvent()
    {
        // Plain assignment, so the most recently started ShopUIController answers; until one has
        // run Start the delegate is null and the menu skips its shop badge.
        MainGameUIController.delegate_GetShopBtnNoticeCount = GetCanBuyItemTypeCount;
        //如果是游戏界面则注册事件 为游戏界面要求
        if(Application.loadedLevelName.Equals("Game"))
        {
            GameUIController.delegate_GetShopRedNoticCount = GetCanBuyItemTypeCount;
        }
    }

    void Start()
    {
        RegisterEvent();
    }
}
