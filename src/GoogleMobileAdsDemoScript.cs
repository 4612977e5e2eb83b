/*
 * Persistent singleton that runs the game's ads, analytics, a daily local notification and a
 * remote promotion. Awake keeps only the first instance across scene loads, seeds first-run
 * PlayerPrefs, starts tracking and schedules the notification. Start sets up the ad networks,
 * hooks interstitial events and, unless ads were removed, caches and shows ads, then downloads a
 * comma-separated promo row whose image is fetched and shown on the splash screen. Other scripts
 * reach it through Instance and the static flags to show interstitials or rewarded video.
 * HandleShowResult routes a finished reward to cash, a car unlock, a refuel or a resume.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{

    /// <summary>
    /// The banner id goes to AndroidAdMob.Client.Init in Start, and the interstitial id to
    /// SetInterstisialsUnitID.
    /// </summary>
    private string MY_BANNERS_AD_UNIT_ID = "put banner here";
    private string MY_INTERSTISIALS_AD_UNIT_ID = "put front here";

    /// <summary>
    /// Set by the first Awake. Later copies destroy themselves, so Instance always points at the
    /// surviving object.
    /// </summary>
    private static GoogleMobileAdsDemoScript instance;

    public Animation TryAgain;

    public static bool ResumeGame;

    public static bool ResumeTime;

	/// <summary>
	/// Read by FPSDisplay to decide whether to sample the frame rate.
	/// </summary>
	public static bool PlayAreaScreen;

    public static GoogleMobileAdsDemoScript Instance {
        get {
			return instance;
		}
	}

	/// <summary>
	/// Fetched by getAllData. Its text is split on commas into image URL, app link and app name.
	/// </summary>
	public string base_urlget ="https://docs.google.com/spreadsheets/d/e/YOUR_SHEET_ID/pub?output=tsv";

     private string MainString;

     private string[] splitedString;

     private string banner;

     private string intertial;

     /// <summary>
     /// Set as soon as the request succeeds, even when the body is empty.
     /// </summary>
     private bool isDataLoadedFromWeb = false;

	/// <summary>
	/// Created by the first ShowBanner. Later calls re-show this same banner.
	/// </summary>
	private GoogleMobileAdBanner Banner;
	private GoogleMobileAdBanner SmartBanner;

	/// <summary>
	/// Set by the AdMob loaded event and cleared when an interstitial opens. addIntertioal reads it
	/// to choose between showing and reloading.
	/// </summary>
	private bool IsInterstisialsAdReady;

	/// <summary>
	/// Filled from the second sheet field. When it equals rateUsLink, getTexture does not show the
	/// poster.
	/// </summary>
	public string applinkURL;
	private string texturelinkURL;

	public string rateUsLink = "https://play.google.com/store/apps/details?id=com.examplegames.extremecarracingimpossibletracks";

	public Texture2D marketingTexture;
	public string marketingAppName;

    void Awake()
    {

        // A copy arriving with a later scene is destroyed and returns at once, so the setup below
        // runs only on the surviving instance.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }

        // Kept across scene loads so ad state, event hooks and running coroutines survive scene
        // changes.
        DontDestroyOnLoad(this.gameObject);

        // An unset key reads 0, so this block runs on first launch only. Writing a nonzero
        // FirstTime stops it running again, and the other keys seed the first map and car unlocks,
        // zero cash and ShowAdd.
        if (PlayerPrefs.GetInt("FirstTime") == 0)
        {
            PlayerPrefs.SetInt("Map_Unlock", 1);
            PlayerPrefs.SetInt("Car_0Lock",1);
            PlayerPrefs.SetInt("FirstTime", 123456);
            PlayerPrefs.SetInt("Hard_Drive_Total_Cash", 0);
            PlayerPrefs.SetInt("ShowAdd",3);
        }		

		AndroidGoogleAnalytics.Instance.StartTracking ();

		// Clears earlier local notifications before OnScheduleLocal adds a fresh one, so
		// relaunches do not stack them.
		AndroidNotificationManager.Instance.CancelAllLocalNotifications ();

		OnScheduleLocal ();
    }

	// START LOCAL NOTIFCATION

	public void OnScheduleLocal()
	{ 
		//first you need to create builder for you LN
		AndroidNotificationBuilder builder = new AndroidNotificationBuilder (SA.Common.Util.IdFactory.NextId, "Extreme Car Racing Impossible Tracks", "Drive Cars and Do amazing stunts with Cars!", 86400);
		builder.SetRepeating (true); //if you whant to repeat it fro example every day on same time, this line do this trick. 


		DateTime now = DateTime.Now;
		DateTime tomorrow = now.AddDays(1);
		// Tomorrow minus now is exactly one day, so the repeat delay becomes 86400 seconds, the
		// same value passed to the builder.
		TimeSpan delay = tomorrow - now;


		builder.SetRepeatDelay((int) delay.TotalSeconds );
		//and at the end we need to add this notification to AndroidNotificationManager
		AndroidNotificationManager.Instance.ScheduleLocalNotification (builder);
	}

	// END LOCAL NOTIFICATION

    void Start()
    {	
        // Disables the TryAgain alert's canvas after one second.
        Invoke("DisableCanvas", 1f);

        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
		
		AndroidAdMob.Client.Init(MY_BANNERS_AD_UNIT_ID);
		AndroidAdMob.Client.SetInterstisialsUnitID(MY_INTERSTISIALS_AD_UNIT_ID);

		AndroidAdMob.Client.SetGender(GoogleGender.Male);
		AndroidAdMob.Client.AddKeyword("game");
		AndroidAdMob.Client.SetBirthday(1989, AndroidMonth.MARCH, 18);
		AndroidAdMob.Client.TagForChildDirectedTreatment(false);

		// Loaded sets the ready flag. Open pauses audio. Closed or leaving the app unpauses audio
		// and loads the next interstitial.
		AndroidAdMob.Client.OnInterstitialLoaded += OnInterstisialsLoaded;
		AndroidAdMob.Client.OnInterstitialOpened += OnInterstisialsOpen;
		AndroidAdMob.Client.OnInterstitialClosed += OnInterstisialsClosed;
		AndroidAdMob.Client.OnInterstitialLeftApplication += OnInterstisialsLeftApplication;

        // A nonzero ExtremeRemoveAds means ads were removed: nothing is cached or shown here, and
        // most ad helpers below make the same check.
        if (PlayerPrefs.GetInt("ExtremeRemoveAds") == 0)
        {
            Request_ChartBoostInt();
            LoadInterstitialAd();
            ShowBanner();
        }
        // Started by name, and it runs whatever the remove-ads setting is.
        StartCoroutine("getAllData");

        GameBillingManagerExample.init();
    }

    void DisableCanvas()
    {
        // Only the Canvas component is disabled; the object carrying the animation stays active.
        TryAgain.GetComponentInParent<Canvas>().enabled = false;
        CancelInvoke("DisableCanvas");
    }

    /// <summary>
    /// Downloads the sheet once. On a network or HTTP error it only logs, leaving the promo fields
    /// as they were.
    /// </summary>
    IEnumerator getAllData()
    {
        UnityWebRequest dl = null;
        dl = UnityWebRequest.Get(base_urlget);

        yield return dl.SendWebRequest();

        if (dl.isNetworkError || dl.isHttpError)
        {
            Debug.Log("Error : " + dl.error);
            Debug.Log("Not Connected");
        }
        else
        {

            isDataLoadedFromWeb = true;
            Debug.Log("Data : " + dl.downloadHandler.text);

            MainString = dl.downloadHandler.text;

            if (!string.IsNullOrEmpty(MainString))
            {
                // ","[0] is the comma character. The body needs at least three fields: "img, app,
                // Name" gives texture URL "img", link "app" and name "Name" after Trim.
                splitedString = MainString.Split(","[0]);

                texturelinkURL = splitedString[0].Trim();

                applinkURL = splitedString[1].Trim();
				marketingAppName = splitedString[2].Trim();

				// Started only after the fields are set, because getTexture reads texturelinkURL.
				StartCoroutine("getTexture");
            }
        }

        // Runs after either branch, so the request is released on success and on error.
        dl.Dispose();
    }

	IEnumerator getTexture()
	{
		// The using block disposes the request once the coroutine resumes and finishes the body.
		using(WWW www = new WWW(texturelinkURL))
		{
			yield return www;

			if (string.IsNullOrEmpty(www.error))
			{
						marketingTexture = www.texture;		

						// The poster appears only when the splash screen exists and the promoted
						// link differs from this game's store link. Showing it plays Open and
						// hides the banner.
						if(Splash.instance !=null && !rateUsLink.Equals(applinkURL))
							{		
								Splash.instance.posterImage.texture = marketingTexture;
								Splash.instance.bg.Play("Open");
								HideBanner();
							}
			}
			else
			{
				Debug.LogWarning("error:" + www.error);
			}
		}
		yield return null;
	}

	//Interstisials Method Start Here
	public void StartInterstitialAd() {
		// Unlike the load and show helpers, this one does not check the remove-ads setting.
		AndroidAdMob.Client.StartInterstitialAd();
	}
	
	
	public void LoadInterstitialAd() {

        if (PlayerPrefs.GetInt("ExtremeRemoveAds") == 0)
        {
            AndroidAdMob.Client.LoadInterstitialAd();
        }
	}
	
	
	public void ShowInterstitialAd() {

        if (PlayerPrefs.GetInt("ExtremeRemoveAds") == 0)
        {
            AndroidAdMob.Client.ShowInterstitialAd();
        }
	}
	
	//Ivents Handlers


	private void OnInterstisialsLoaded() {
		IsInterstisialsAdReady = true;
	}
	
	private void OnInterstisialsOpen() {
		// Cleared on open so addIntertioal reloads rather than reshowing a spent ad. Audio stays
		// paused while the ad covers the game.
		IsInterstisialsAdReady = false;
		AudioListener.pause = true;
	}
	
	
	/// <summary>
	/// Closing or leaving the app both restore audio and queue the next interstitial.
	/// </summary>
	private void OnInterstisialsClosed() {
		AudioListener.pause = false;
		LoadInterstitialAd();
	}

	private void OnInterstisialsLeftApplication() {
		AudioListener.pause = false;
		LoadInterstitialAd();
	}
	
	public void HideBanner() {
        // Expects ShowBanner to have created Banner before this is called.
        if (PlayerPrefs.GetInt("ExtremeRemoveAds") == 0)
        {
            Banner.Hide();
        }
	}
	
	
	/// <summary>
	/// The first call creates a top-centred smart banner; later calls re-show that same banner.
	/// </summary>
	public void ShowBanner() {

        if (PlayerPrefs.GetInt("ExtremeRemoveAds") == 0)
        {
            if (Banner == null)
            {
                Banner = AndroidAdMob.Client.CreateAdBanner(TextAnchor.UpperCenter, GADBannerSize.SMART_BANNER);
            }
            else
            {
                Banner.Show();
            }
        }
	}

	// Event Tracking Part Start Here 

	void OnApplicationQuit()
	{
	}

	/// <summary>
	/// Thin wrapper used by FPSDisplay and the ad callbacks to send analytics events.
	/// </summary>
	public void LogEvent(string eventname , string eventAction , string eventLabel , long value)
	{
		AndroidGoogleAnalytics.Instance.SendEvent (eventname, eventAction, eventLabel, value);
	}

	public void LogScreen(string eventname)
	{
		AndroidGoogleAnalytics.Instance.SendView (eventname);
	}

	// Event Tracking Part End Here 

	public void RateUs() {
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplegames.extremecarracingimpossibletracks");
	}

	public void MoreGames() {
		Application.OpenURL("https://play.google.com/store/apps/developer?id=ExampleGames");
	}

	/// <summary>
	/// When true, a finished rewarded video pays 100 cash and then clears this flag. When false,
	/// the reward goes to a refuel, a car unlock or a resume instead.
	/// </summary>
	public static bool EarnCash = true;

	public void Show_I()
	{
        if (PlayerPrefs.GetInt("ExtremeRemoveAds") == 0)
        {
            ShowInter();
        }
	}

	void ShowInter()
	{
		StartCoroutine(addIntertioal());
	}

	/// <summary>
	/// After 0.1 s, shows the AdMob interstitial if loaded or requests one. Separately, it shows a
	/// cached HomeScreen interstitial or re-caches after a connectivity check, so both networks can
	/// show in one call.
	/// </summary>
	IEnumerator addIntertioal()
	{
		yield return new WaitForSeconds(0.1f);

		if (IsInterstisialsAdReady)
		{
			ShowInterstitialAd();
		}

		else
		{
			print("Interstitial is not ready yet.");
			LoadInterstitialAd();
		}

		if (ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.HomeScreen))
		{
			ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.HomeScreen);
		}
		else
		{
			Request_ChartBoostInt_Chek_Conn();
		}

	}

	public void showCB()
	{
        if (PlayerPrefs.GetInt("ExtremeRemoveAds") == 0)
        {
            ShowCBPause();
        }
	}

	void ShowCBPause()
	{
		StartCoroutine(addCB());
	}
	
	/// <summary>
	/// Same as the second half of addIntertioal, but only that network and after a 0.2 s wait.
	/// </summary>
	IEnumerator addCB()
	{
		yield return new WaitForSeconds(0.2f);
		
		if (ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.HomeScreen))
		{
			ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.HomeScreen);
		}
		else
		{
			Request_ChartBoostInt_Chek_Conn();
		}

	}

	public void Show_R()
	{
		// Sets HandleShowResult as the callback. When no video is ready, it opens the TryAgain
		// alert and, in the free-cash flow, closes the splash FreeCash alert.
		if (Advertisement.IsReady("rewardedVideo"))
		{
			var options = new ShowOptions
			{
				resultCallback = HandleShowResult
			};

			Advertisement.Show("rewardedVideo", options);
			LogEvent("UnityAds", "Rewarded", "AdsShown", 1);
		}
		else
		{
			TryAgain.Play("AlertOpen");

			if(Splash.instance != null && EarnCash && Splash.instance.need == false)
			{
				Splash.instance.FreeCash.Play("AlertClose");
			}
		}
	}
	
	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log("The ad was successfully shown.");

            if (EarnCash)
            {
                // Adds 100 to the stored total, so 250 becomes 350. EarnCash is then cleared, so
                // the next finished video takes the else branch until the flag is set again.
                PlayerPrefs.SetInt("Hard_Drive_Total_Cash",PlayerPrefs.GetInt("Hard_Drive_Total_Cash")+100);

                if (Splash.instance != null && Splash.instance.need == false)
                {
                    Splash.instance.FreeCash.Play("AlertClose");
                }

                if (Splash.instance != null)
                {
                    Splash.instance.EarnText.text = "100";

                    Splash.instance.Congrats.Play("AlertOpen");

                    Splash.instance.NeedCoinsUpdate();
                }

                EarnCash = false;
            }

            else
            {
                // ResumeTime picks refuel. Otherwise the current splash car is unlocked:
                // CurrentCar 3 writes "Car_3Lock" = 1. A play area, if present, then resumes.
                if (ResumeTime)
                {
                    PlayArea.instance.RefuelGame();
                }

                else
                {
                    if (Splash.instance != null)
                    {
                        PlayerPrefs.SetInt("Car_" + Splash.instance.CurrentCar + "Lock", 1);
                        Splash.instance.ShowCar();
                    }

                    if (PlayArea.instance != null)
                    {
                        PlayArea.instance.ResumeGame();
                    }
                }

            }

			// Only a finished video restores timeScale; skipped and failed results just log.
			Time.timeScale = 1;
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			break;
		}
	}

	public void CloseTryAgain()
	{
		BGSound.Instance.BTEffect();
		TryAgain.Play("AlertClose");
	}


    void OnEnable()
    {
        // Hooking here and unhooking in OnDisable keeps these handlers from staying attached to
        // the static events after the object goes away.
        SetupDelegates();
    }

    void SetupDelegates()
    {
        // Listen to all impression-related events
        ChartboostSDK.Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
        ChartboostSDK.Chartboost.didDismissInterstitial += didDismissInterstitial;
        ChartboostSDK.Chartboost.didCloseInterstitial += didCloseInterstitial;
        ChartboostSDK.Chartboost.didClickInterstitial += didClickInterstitial;
        ChartboostSDK.Chartboost.didCacheInterstitial += didCacheInterstitial;
        ChartboostSDK.Chartboost.didDisplayInterstitial += didDisplayInterstitial;

        // Listen to all impression-related events
        ChartboostSDK.Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
        ChartboostSDK.Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
        ChartboostSDK.Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
        ChartboostSDK.Chartboost.didClickRewardedVideo += didClickRewardedVideo;
        ChartboostSDK.Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
        ChartboostSDK.Chartboost.shouldDisplayRewardedVideo += shouldDisplayRewardedVideo;
        ChartboostSDK.Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
        ChartboostSDK.Chartboost.didDisplayRewardedVideo += didDisplayRewardedVideo;
    }

	void OnDisable()
    {
        // Remove event handlers
        ChartboostSDK.Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
        ChartboostSDK.Chartboost.didDismissInterstitial -= didDismissInterstitial;
        ChartboostSDK.Chartboost.didCloseInterstitial -= didCloseInterstitial;
        ChartboostSDK.Chartboost.didClickInterstitial -= didClickInterstitial;
        ChartboostSDK.Chartboost.didCacheInterstitial -= didCacheInterstitial;
        ChartboostSDK.Chartboost.didDisplayInterstitial -= didDisplayInterstitial;

        // Remove event handlers
        ChartboostSDK.Chartboost.didFailToLoadRewardedVideo -= didFailToLoadRewardedVideo;
        ChartboostSDK.Chartboost.didDismissRewardedVideo -= didDismissRewardedVideo;
        ChartboostSDK.Chartboost.didCloseRewardedVideo -= didCloseRewardedVideo;
        ChartboostSDK.Chartboost.didClickRewardedVideo -= didClickRewardedVideo;
        ChartboostSDK.Chartboost.didCacheRewardedVideo -= didCacheRewardedVideo;
        ChartboostSDK.Chartboost.shouldDisplayRewardedVideo -= shouldDisplayRewardedVideo;
        ChartboostSDK.Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
        ChartboostSDK.Chartboost.didDisplayRewardedVideo -= didDisplayRewardedVideo;
    }


    void didFailToLoadInterstitial(ChartboostSDK.CBLocation location, ChartboostSDK.CBImpressionError error)
	{
		print("didFailToLoadInterstitial: " + error + " at location " + location);

        // A failed load asks for another cache straight away.
        Request_ChartBoostInt();
	}


	void didDismissInterstitial(ChartboostSDK.CBLocation location)
	{
		print("didDismissInterstitial: " + location);
    }


    void didCloseInterstitial(ChartboostSDK.CBLocation location)
	{
		print("didCloseInterstitial: " + location);

        // The shown impression is logged on close, then the next one is cached.
        LogEvent("Chartboost", "Interestial", "AdsShown", 1);

        Request_ChartBoostInt();
    }


    void didClickInterstitial(ChartboostSDK.CBLocation location)
	{
		print("didClickInterstitial: " + location);
    }
     

    void didCacheInterstitial(ChartboostSDK.CBLocation location)
	{
		print("didCacheInterstitial: " + location);
    }
     

    void didDisplayInterstitial(ChartboostSDK.CBLocation location)
	{
		print("didDisplayInterstitial: " + location);
    }

	void didFailToLoadRewardedVideo(ChartboostSDK.CBLocation location, ChartboostSDK.CBImpressionError error)
	{
		Debug.Log("didFailToLoadRewardedVideo: " + error + " at location " + location);

        Request_ChartBoostVideo();
	}


	void didDismissRewardedVideo(ChartboostSDK.CBLocation location)
	{
		Debug.Log("didDismissRewardedVideo: " + location);

		// Dismissing, closing or completing a rewarded video each set timeScale back to 1.
		Time.timeScale = 1;
	}


    void didCloseRewardedVideo(ChartboostSDK.CBLocation location)
	{
		Debug.Log("didCloseRewardedVideo: " + location);

		AudioListener.pause = false;
        Time.timeScale = 1;

        // Closing also unpauses audio and re-caches a video after a connectivity check.
        Request_ChartBoostVideo_Chek_Conn();
    }


    void didClickRewardedVideo(ChartboostSDK.CBLocation location)
	{
		Debug.Log("didClickRewardedVideo: " + location);
    }


    void didCacheRewardedVideo(ChartboostSDK.CBLocation location)
	{
        Debug.Log("didCacheRewardedVideo: " + location);
    }


    bool shouldDisplayRewardedVideo(ChartboostSDK.CBLocation location)
	{
		Debug.Log("shouldDisplayRewardedVideo: " + location);

        // Returning true lets every rewarded video display.
        return true;
    }


    void didCompleteRewardedVideo(ChartboostSDK.CBLocation location, int reward)
	{
        Debug.Log("didCompleteRewardedVideo: reward " + reward + " at location " + location);

		Time.timeScale = 1;
    }


    void didDisplayRewardedVideo(ChartboostSDK.CBLocation location)
	{
		Debug.Log("didDisplayRewardedVideo: " + location);
        LogEvent("Chartboost","Rewarded","AdsShown", 1);
    }

    public void Request_ChartBoostInt()
    {
        ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.HomeScreen);
    }

    public void Request_ChartBoostVideo()
    {
        ChartboostSDK.Chartboost.cacheRewardedVideo(ChartboostSDK.CBLocation.HomeScreen);
    }

    // Support Loop Methods 

    public void Request_ChartBoostInt_Chek_Conn()
    {
        StartCoroutine("checkInternetConnectionChart");
    }

    IEnumerator checkInternetConnectionChart()
    {
        // Fetches a fixed page as a connectivity probe. Only a request without error leads to
        // caching, and failures are just logged.
        WWW www = new WWW("http://google.com");

        yield return www;

        if (www.error == null)
        {
            ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.HomeScreen);

        }

        else
        {
            Debug.Log("NO Internet Connection...");
        }

        www.Dispose();
    }

    public void Request_ChartBoostVideo_Chek_Conn()
    {
        StartCoroutine("checkInternetConnectionChartVideo");
    }

    IEnumerator checkInternetConnectionChartVideo()
    {
        // Same probe as checkInternetConnectionChart, but it caches a rewarded video instead of an
        // interstitial.
        WWW www = new WWW("http://google.com");

        yield return www;

        if (www.error == null)
        {
            ChartboostSDK.Chartboost.cacheRewardedVideo(ChartboostSDK.CBLocation.HomeScreen);

        }

        else
        {
            Debug.Log("NO Internet Connection...");
        }

        www.Dispose();
    }

}
