// Stand-ins for the outside code and services that the game calls: the iTween tweening library,
// done plainly (a tween jumps to its end values when it is due), and the analytics and ad services,
// which only print what they would log or show.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween
{
    public enum EaseType { linear, easeInOutSine, easeInOutQuad, easeInOutBounce }

    public enum LoopType { none, pingPong }

    const float defaultTime = 1;
    internal static readonly List<(GameObject target, double at, Action apply)> pending = new List<(GameObject, double, Action)>();

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    /// <summary>Sets x and y of the local or world position once the delay and the tween's time have passed.</summary>
    public static void MoveTo(GameObject target, Hashtable args) => Add(target, args, () =>
    {
        var t = target.transform;
        if (args["islocal"] is true)
            t.localPosition = Ends(t.localPosition, args);
        else
            t.position = Ends(t.position, args);
    });

    public static void ScaleTo(GameObject target, Hashtable args) => Add(target, args, () => target.transform.localScale = Ends(target.transform.localScale, args));

    /// <summary>A punch ends where it started, so the scale stays as it was.</summary>
    public static void PunchScale(GameObject target, Hashtable args) { }

    public static void Stop(GameObject target) => pending.RemoveAll(p => p.target == target);

    static void Add(GameObject target, Hashtable args, Action apply) =>
        pending.Add((target, Engine.now + defaultTime + (args["delay"] is object delay ? Convert.ToSingle(delay) : 0), apply));

    static Vector3 Ends(Vector3 v, Hashtable args) =>
        new Vector3(args["x"] is object x ? Convert.ToSingle(x) : v.x, args["y"] is object y ? Convert.ToSingle(y) : v.y, v.z);

    internal static void Advance()
    {
        foreach (var tween in pending.FindAll(p => p.at <= Engine.now))
        {
            pending.Remove(tween);
            if (tween.target)
                tween.apply();
        }
    }
}

public class GoogleAnalytics
{
    public static GoogleAnalytics Instance = new GoogleAnalytics();

    public void LogScreen(string title) => Console.WriteLine("analytics: " + title);
}

/// <summary>The ad network, not rebuilt: it prints the ad it would show.</summary>
public class AdmobScript
{
    public static AdmobScript instance = new AdmobScript();

    public static void BannerTC() => Console.WriteLine("ad: banner");
    public static void Hidee() => Console.WriteLine("ad: banner hidden");
    public void showInterstitial() => Console.WriteLine("ad: interstitial");
}

/// <summary>The house-ad banners, not rebuilt: it prints the ad it would show.</summary>
public static class IAS_Manager
{
    public static void RefreshBanners(int slot, int count, bool show = true) => Console.WriteLine("ad: house banners");
}

/// <summary>The ad shown on leaving the result screen, not rebuilt: it prints the ad it would show.</summary>
public static class AddsCalling
{
    public static void GameOverNextAds() => Console.WriteLine("ad: next level");
}
