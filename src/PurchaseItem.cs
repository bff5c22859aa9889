/*
 * Shows a single shop offer and grants it when the player watches a rewarded ad instead of paying.
 * Buy starts the ad and raises a flag. Update then polls the ad manager each frame until it
 * reports a reward. At that point the profile whose purchaseID matches is looked up in
 * Purchase.all, its currency is added, and the shop is told.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchaseItem : MonoBehaviour 
{
    private MyAdsManager myAdsManager;//广告管理器（广告显示）
    /// <summary>
    /// Set by Buy, and cleared once the ad manager's reward flag has been handled.
    /// </summary>
    private bool waitingForReward;

    private string productId;
    private PurchaseProfile profile;

	public Image _image;
	public Text _addText;
	public Text _oldCountText;
	public Text _nowCountText;
	public Text _priceText;

	public void InitItem(PurchaseProfile p, MyAdsManager myAdsManager)
	{
		profile = p;
		// Bonus percentage over the old amount, truncated: old 1000 and now 1500 give 100*500/1000
		// = 50, shown as "+50%".
		var add = (int)(100f * (p.nowCount - p.oldCount) / p.oldCount);
		_image.sprite = p.image;
		_image.SetNativeSize();
		_addText.text = "+" + add + "%";
		// "N0" formats with digit grouping and no decimals, for example 1500 becomes "1,500" under
		// en-US.
		_oldCountText.text = p.oldCount.ToString("N0");
		_nowCountText.text = p.nowCount.ToString("N0");
        // The price label always shows this text; the price field is not displayed.
        _priceText.text = "Watch Video";
        this.myAdsManager = myAdsManager;
	}

    public void Update()
    {
        if (waitingForReward)
        {
            if (myAdsManager.alreadyRewarded == 1)
            {
                if (Purchase.all.Count > 0)
                {
                    // Walks keys 1 through Count, matching the 1-based ids that Purchase assigns
                    // from sibling indices.
                    for (int i = 1; i <= Purchase.all.Count; i++)
                    {
                        PurchaseProfile profile = Purchase.all[i];
                        if (profile.purchaseID == productId)
                        {
                            GlobalData.share.AddUserMoney(profile.type, profile.nowCount);

                            // The shop is notified only while it exists and is active.
                            if (ShopPanel.share != null && ShopPanel.share.gameObject.activeSelf)
                            {
                                ShopPanel.share.RechargeEvent(profile.type);
                            }
                            break;
                        }
                    }
                }

                // The flag is reset even when no profile matched, so a single reward is consumed
                // once.
                myAdsManager.alreadyRewarded = 0;
                waitingForReward = false;
            }
        }
    }

    public void Buy()
    {
        Debug.Log("Buy Button clicked");

        // The id is captured at click time; Update compares against this copy.
        productId = profile.purchaseID;
        waitingForReward = true;
        myAdsManager.playRewardedVdeo2();
    }
}
