/*
 * The start screen. It shows a cross-promotion and a bottom banner ad on load and starts the menu
 * music. Its buttons play a click, rate the game, open more games, or play. A first-time player,
 * marked by the New_Guide preference, goes to the guide in S2 with the banner hidden, and others
 * go to the main menu. Escape exits.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using System.Collections;
using System.Collections.Generic;

public class StartSceneCore : MonoBehaviour
{
    //For Cross Promotion(Adds)
    private CrossPromotion crossPromotion;
    public GameObject crossPromotionObject;

    //For Ads
    private MyAdsManager myAdsManager;
    public GameObject adsObject;


	public PanelManager panelManager;

	// Use this for initialization
	void Start () {
        crossPromotion = crossPromotionObject.GetComponent<CrossPromotion>();
        crossPromotion.showCrossPromotionAfterLoading();
        myAdsManager = adsObject.GetComponent<MyAdsManager>();
        myAdsManager.LoadAdmobBanner("bottom");
        GameBMGController.share.PlayOutGame();

		//如果是新手，隐藏广告
		if(PlayerPrefs.GetInt("New_Guide",1)==1)
		{
			myAdsManager.hideAdmobBanner();
			GameSDKManager.share.UmengOnEventValue("newplayer","enter","1",1);
		}
    }

	public void MoreGameBtnCallback()
    {
		GameSoundController.share.PlayButton();
		GameSDKManager.share.ShowMore();
    }

	public void PlayBtnCallback()
	{
		GameSoundController.share.PlayStart();
        // The between-screens ad is requested before the banner is hidden and the scene changes.
        myAdsManager.playAdBetweenInterfaces(); //先Ads，再移动
        myAdsManager.hideAdmobBanner();//hide the admob banner

        if(PlayerPrefs.GetInt("New_Guide",1)==1)
		{
			GameManager.share.playMode = ControllerMode.NewGuide;
			GameSceneManager.share.Loading("S2");
			GameSDKManager.share.UmengOnEventValue("newplayer","play","1",1);
		}
		else
		{
			GameSceneManager.share.GotoMainMenuScene(MenuType.Main);
		}
	}
    //RateUs Button
    public void RateUs()
    {
        // Logs a custom analytics event, then opens this app's store page by its bundle
        // identifier.
        AnalyticsEvent.Custom("rate", new Dictionary<string, object>
            { { "rate", "from_button" }});
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
    }
    //MoreGames Button
    public void MoreGames()
    {
        AnalyticsEvent.Custom("more_games", new Dictionary<string, object>
            { { "more_games", "from_button" }});

        Application.OpenURL("https://play.google.com/store/apps/developer?id=DorriTor");
    }

    void Update()
    {

        // Escape, the Android back key in Unity, exits through GameSDKManager.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GameSDKManager.share.ExitGame();
        }
    }

	/// <summary>
	/// After two seconds, opens the level scene with -1 for both arguments.
	/// </summary>
	IEnumerator Wait()
	{
		yield return new WaitForSeconds(2);
		GameSceneManager.share.GotoLevelScene(-1, -1);
		yield break;
	}
}
