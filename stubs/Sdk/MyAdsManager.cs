// Stands in for the ad SDK manager (AdMob banners and interstitials, rewarded videos): nothing is
// shown; a rewarded video counts as watched to its end, and what the game asks for is recorded in
// public fields for the host to read.
using UnityEngine;

public class MyAdsManager : MonoBehaviour
{
    // Whether a rewarded video can be played; a test may set it false.
    public bool rewardedVideoAvailable = true;
    // Set to 1 when a rewarded video was watched to its end; the game polls and clears it.
    public int alreadyRewarded;
    public int rewardedVideosPlayed;

    public bool bannerShown;
    public string bannerPosition;
    public int bannerLoads;
    public int bannerHides;
    public int interstitialsPlayed;

    public bool isRewardedVideoAvailable()
    {
        return rewardedVideoAvailable;
    }

    public bool isRewardedVideoAvailable2()
    {
        return rewardedVideoAvailable;
    }

    public void playRewardedVdeo2()
    {
        if (!rewardedVideoAvailable)
            return;
        rewardedVideosPlayed++;
        alreadyRewarded = 1;
    }

    public void LoadAdmobBanner(string position)
    {
        bannerLoads++;
        bannerPosition = position;
        bannerShown = true;
    }

    public void hideAdmobBanner()
    {
        bannerHides++;
        bannerShown = false;
    }

    public void playAdBetweenInterfaces()
    {
        interstitialsPlayed++;
    }
}
