using System;
using UnityEngine;

/// <summary>
/// 支付: buys a shop offer through the app store and grants its rewards once the store answers
/// paid.
/// </summary>
public class PaymentManager : MonoBehaviour
{
    public static PaymentManager Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// onDone runs after the rewards are granted; an unpaid purchase grants nothing.
    /// </summary>
    public void BuyShopItem(int shopConfigId, Action onDone)
    {
        ShopConfigModule shopConfig = Singletons<DataModuleManger>.Instance.GetDataModule<ShopConfigModule>();
        ShopPointDataItem point = shopConfig.GetPointDataByID(shopConfig.GetConfigDataByID(shopConfigId).Data.pointID);
        GameManager.Instance.PurchaseUnity.BuyProductID(point.Data.AndroidIDs, productId =>
        {
            OnPaid(shopConfig.GetConfigDataByProductID(productId));
            if (onDone != null)
            {
                onDone();
            }
        });
    }

    private void OnPaid(ShopConfigDataItem config)
    {
        PlaySoundManager.Instance.PlayAudio("BuySuccess");
        for (int i = 0; i < config.listReward.Count; i++)
        {
            ShopConfigDataItem.RewardData reward = config.listReward[i];
            switch (reward.rewardType)
            {
                case RewardType.Gold:
                    // Cash is counted in seconds of the current mine's income, as GiftInfoView shows it.
                    Singletons<Playerinfo>.Instance.Gold += reward.num * NumericalFormula.GetScendGoldByMine(GameTools.GetNowMine.Data.ID, true);
                    break;
                case RewardType.Diamond:
                    Singletons<Playerinfo>.Instance.Diamond += reward.num;
                    break;
                case RewardType.Box:
                    Singletons<Playerinfo>.Instance.AddBoxItem(reward.itemId, reward.num);
                    break;
                case RewardType.Admin:
                    AdministratorsDataItem admin = Singletons<DataModuleManger>.Instance.GetDataModule<AdministratorsDataModule>().GetDataByID(reward.itemId);
                    GameTools.GetNowActor<Actor>(admin.ActorType).AddAdministrators(0, 1, admin);
                    break;
                case RewardType.ScienceCoin:
                    Singletons<Playerinfo>.Instance.ScienceCoin += reward.num;
                    break;
                case RewardType.StrengthenItem:
                    Singletons<Playerinfo>.Instance.AddStrengthenItem(reward.itemId, reward.num);
                    break;
            }
        }
        // The three gifts of the shop (ShopView.RefreshGift) are sold once.
        switch (config.Data.ID)
        {
            case 7:
                Singletons<Playerinfo>.Instance.IsBuyLimitedTimeGiftTime = true;
                break;
            case 8:
                Singletons<Playerinfo>.Instance.IsBuyDiamondGift = true;
                // The card's button shows at once when today's diamonds are due.
                Singletons<ViewManager>.Instance.GetView<MainView>().ServerTimeByDiamond();
                break;
            case 9:
                Singletons<Playerinfo>.Instance.IsBuyStrengthenItemGift = true;
                break;
        }
    }
}
