// Stand-ins for outside code that the scene holds and the scripts message: the analytics plug-in,
// the ad objects' receivers and the tractors' vehicle controller. Each prints what a person would
// see; no ad pays anything.
using System;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public void StartSession() => Console.WriteLine("analytics: session started");
    public void LogScreen(string title) => Console.WriteLine("analytics: screen " + title);
}

// On GameManager.UnityAdsObject.
public class RewardedAds : MonoBehaviour
{
    void ShowRewardedAd() => Console.WriteLine("ad: rewarded video shown");
}

// On GameManager.AdvertiseCamera.
public class InterstitialAds : MonoBehaviour
{
    void RequestInterstitial() => Console.WriteLine("ad: interstitial requested");
    void ShowInterstitial() => Console.WriteLine("ad: interstitial shown");
    void DestroyInterstitial() => Console.WriteLine("ad: interstitial destroyed");
}

// On MenuManager.AdMatrisObject.
public class AdMatris : MonoBehaviour
{
    void Processing() => Console.WriteLine("ad: house ad shown");
}

// The tractors' driving controller: keeps whether its engine sound plays and its control type.
public class VehicleController : MonoBehaviour
{
    public bool sound;
    public int controlType;

    void Sound(bool on)
    {
        if (sound != on) Console.WriteLine(name + ": engine sound " + (on ? "on" : "off"));
        sound = on;
    }

    void Control(int type)
    {
        if (controlType != type) Console.WriteLine(name + ": control type " + type);
        controlType = type;
    }

    void StopAll() => Sound(false);
    void StopSound() => Sound(false);
    void PlayAll() => Sound(true);
    void StartSound() => Sound(true);
    void Type1() => Control(1);
    void Type2() => Control(2);
    void Type3() => Control(3);
}
