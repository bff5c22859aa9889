// Stands in for the analytics SDK (Umeng) manager: events and level starts, finishes and fails are
// recorded in public lists for the host to read; exit and "more games" go through Application.
using System.Collections.Generic;
using UnityEngine;

public class GameSDKManager : MonoBehaviour
{
    public static GameSDKManager share;

    // "eventId,key,value,count" per event.
    public List<string> events = new List<string>();
    public List<string> levelStarts = new List<string>();
    public List<string> levelFinishes = new List<string>();
    // "level,reason" per failed level.
    public List<string> levelFails = new List<string>();

    void Awake()
    {
        share = this;
    }

    public void UmengOnEventValue(string eventId, string key, string value, int count)
    {
        events.Add(eventId + "," + key + "," + value + "," + count);
    }

    public void UmengStartLv(string level)
    {
        levelStarts.Add(level);
    }

    public void UmengFinishLv(string level)
    {
        levelFinishes.Add(level);
    }

    public void UmengFailLv(string level, string reason)
    {
        levelFails.Add(level + "," + reason);
    }

    public void ExitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// Opens the publisher's page in the store.
    /// </summary>
    public void ShowMore()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=DorriTor");
    }
}
