// The host's part: registers every scene's builder, loads "Global", and plays the typed commands
// read from standard input (tap, swipe, drag, key, wait, show, quit), printing what it did and what
// the game asked of the platform (store pages, ads), and ending when the game quits.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Scenes.RegisterAll();
        UnityEngine.Random.InitState(1); // a repeatable sample session
        UnityEngine.SceneManagement.SceneManager.LoadScene("Global");
        Host.Run(0.5f);
        Console.WriteLine("scene " + Host.ActiveScene);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            if (!Play(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) || !Platform()) break;
        }
    }

    static int urls, interstitials, videos;
    static MyAdsManager ads;

    /// <summary>Acts as a device on what the game asked of the platform since the last command: prints
    /// the pages opened and the ads played, and on a quit prints it and returns false.</summary>
    static bool Platform()
    {
        for (; urls < Host.OpenedUrls.Count; urls++) Console.WriteLine("  opened " + Host.OpenedUrls[urls]);
        // Each scene has its own ad manager; one gone with its scene still holds what it played.
        foreach (var manager in new[] { ads, UnityEngine.Object.FindObjectOfType<MyAdsManager>() })
        {
            if (!ReferenceEquals(manager, ads)) { ads = manager; interstitials = videos = 0; }
            if (ReferenceEquals(ads, null)) continue;
            for (; interstitials < ads.interstitialsPlayed; interstitials++) Console.WriteLine("  interstitial shown");
            for (; videos < ads.rewardedVideosPlayed; videos++) Console.WriteLine("  rewarded video watched");
        }
        if (Host.QuitCount == 0) return true;
        Console.WriteLine("  quit");
        return false;
    }

    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>Plays one command; false on quit.</summary>
    public static bool Play(string[] a)
    {
        switch (a[0])
        {
            case "tap":
                var go = Host.Find(a[1]);
                Console.WriteLine(go == null ? "  not found" : Host.Tap(go) ? "  tapped" : "  nothing to tap");
                Host.Run(0.2f);
                break;
            case "swipe":
                Swipe(F(a[1]), F(a[2]), F(a[3]), F(a[4]));
                break;
            case "drag":
                var target = Host.Find(a[1]);
                if (target == null) Console.WriteLine("  not found");
                else Host.Drag(target, new Vector2(F(a[2]), F(a[3])), new Vector2(F(a[4]), F(a[5])));
                Host.Run(0.5f);
                break;
            case "key":
                Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), a[1]));
                Host.Frame();
                break;
            case "wait":
                Host.Run(F(a[1]));
                break;
            case "show":
                Show(a.Length > 1 ? a[1] : null);
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("  unknown command");
                break;
        }
        return true;
    }

    /// <summary>A press, a move over a few frames, a release, in screen pixels.</summary>
    public static void Swipe(float x1, float y1, float x2, float y2)
    {
        Host.Press(x1, y1);
        Host.Frame();
        for (int i = 1; i <= 6; i++)
        {
            Host.Move(x1 + (x2 - x1) * i / 6, y1 + (y2 - y1) * i / 6);
            Host.Frame();
        }
        Host.Release();
        Host.Frame();
    }

    static void Show(string path)
    {
        Console.WriteLine("  scene " + Host.ActiveScene);
        if (path != null)
        {
            var go = Host.Find(path);
            if (go == null) { Console.WriteLine("  not found"); return; }
            Show(go.transform, path);
            return;
        }
        foreach (var root in Host.Roots()) Show(root.transform, root.name);
    }

    static void Show(Transform t, string path)
    {
        if (!t.gameObject.activeInHierarchy) return;
        var text = t.GetComponent<Text>();
        if (text != null && text.text != "") Console.WriteLine("  " + path + ": \"" + text.text + "\"");
        var image = t.GetComponent<Image>();
        if (image != null && image.sprite != null) Console.WriteLine("  " + path + ": [" + image.sprite.name + "]");
        foreach (Transform c in t) Show(c, path + "/" + c.name);
    }
}
