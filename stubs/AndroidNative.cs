// Stand-in for the Android native plug-in: analytics, local notifications and AdMob (banner and
// interstitials). A plain ad and device stand-in: it logs what it is told and keeps what is
// scheduled; an interstitial loads at once and is shown, then closed, at once.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GoogleGender { Unknown, Male, Female }
public enum AndroidMonth { JANUARY = 1, FEBRUARY, MARCH, APRIL, MAY, JUNE, JULY, AUGUST, SEPTEMBER, OCTOBER, NOVEMBER, DECEMBER }
public enum GADBannerSize { BANNER, SMART_BANNER }

public class AndroidGoogleAnalytics
{
    public static AndroidGoogleAnalytics Instance { get; } = new AndroidGoogleAnalytics();
    public void StartTracking() => Debug.Log("Analytics: tracking started");
    public void SendEvent(string category, string action, string label, long value) => Debug.Log($"Analytics event: {category} | {action} | {label} | {value}");
    public void SendView(string screen) => Debug.Log("Analytics screen: " + screen);
}

public class AndroidNotificationBuilder
{
    public int id, time, repeatDelay;
    public string title, message;
    public bool repeating;

    public AndroidNotificationBuilder(int id, string title, string message, int time)
    {
        this.id = id;
        this.title = title;
        this.message = message;
        this.time = time;
    }

    public void SetRepeating(bool value) => repeating = value;
    public void SetRepeatDelay(int seconds) => repeatDelay = seconds;
}

public class AndroidNotificationManager
{
    public static AndroidNotificationManager Instance { get; private set; } = new AndroidNotificationManager();
    public List<AndroidNotificationBuilder> scheduled = new List<AndroidNotificationBuilder>();
    public void CancelAllLocalNotifications()
    {
        Debug.Log("Notifications: all cancelled");
        scheduled.Clear();
    }

    public void ScheduleLocalNotification(AndroidNotificationBuilder builder)
    {
        Debug.Log($"Notifications: scheduled \"{builder.title}\" in {builder.time} s, repeating every {builder.repeatDelay} s");
        scheduled.Add(builder);
    }
}

namespace SA.Common.Util
{
    public static class IdFactory
    {
        static int last;
        public static int NextId => ++last;
    }
}

public class GoogleMobileAdBanner
{
    public bool IsVisible = true;

    public void Hide()
    {
        Debug.Log("AdMob: banner hidden");
        IsVisible = false;
    }

    public void Show()
    {
        Debug.Log("AdMob: banner shown");
        IsVisible = true;
    }
}

public class AndroidAdMob
{
    public static AndroidAdMob Client { get; private set; } = new AndroidAdMob();
    /// <summary>
    /// No method here raises OnInterstitialLeftApplication, so leaving the app through an ad never
    /// happens, unlike AdMob on a device.
    /// </summary>
    public event Action OnInterstitialLoaded, OnInterstitialOpened, OnInterstitialClosed, OnInterstitialLeftApplication;
    public GoogleMobileAdBanner banner;

    public void Init(string bannerUnitId) { }
    public void SetInterstisialsUnitID(string unitId) { }
    public void SetGender(GoogleGender gender) { }
    public void AddKeyword(string keyword) { }
    public void SetBirthday(int year, AndroidMonth month, int day) { }
    public void TagForChildDirectedTreatment(bool value) { }

    public void LoadInterstitialAd()
    {
        Debug.Log("AdMob: interstitial loaded");
        OnInterstitialLoaded?.Invoke();
    }

    public void ShowInterstitialAd()
    {
        Debug.Log("AdMob: interstitial shown");
        OnInterstitialOpened?.Invoke();
        OnInterstitialClosed?.Invoke();
    }

    public void StartInterstitialAd()
    {
        LoadInterstitialAd();
        ShowInterstitialAd();
    }

    // The banner is shown as soon as it is made.
    public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
    {
        Debug.Log("AdMob: banner shown");
        return banner = new GoogleMobileAdBanner();
    }
}

// Stand-in for the billing client: it holds no purchase, so the ad-free purchase stays unpaid.
public static class GameBillingManagerExample
{
    public static void init() => Debug.Log("Billing: connected, no purchase");
}
