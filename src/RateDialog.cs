/*
 * Handles the rate-this-app dialog. Closing it plays a click and hides it. Rating logs an
 * analytics event, opens the store listing for this app and records that the player rated.
 */
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.Analytics;

public class RateDialog: MonoBehaviour
{
    void OnEnable()
    {
        // Placed last among its siblings each time it is shown, so it draws above them.
        transform.SetAsLastSibling();
    }

    public void CloseBtnCallback()
    {
        GameSoundController.share.PlayButton();
        gameObject.SetActive(false);
    }

    public void RateBtnCallback()
    {
        GameSoundController.share.PlayButton();

        string eventStr = "rate_dialog";
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("rate", "from_dialog");
        // Custom event "rate_dialog" with one parameter, rate = "from_dialog".
        AnalyticsEvent.Custom(eventStr, dict);

        // The store link is built from this build's application identifier.
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
        // The dialog stays open after rating; only CloseBtnCallback hides it.
        GlobalData.share.IsRate = true;
    }
}
