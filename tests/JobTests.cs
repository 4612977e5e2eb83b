using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using ChartboostSDK;
using SWS;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test launches the program through the host on a new device and drives it with typed
// commands: taps, trigger contacts and waits.
public class JobTests
{
    const string NoSheet = "http://127.0.0.1:1/sheet";
    static readonly byte[] Png = { 137, 80, 78, 71, 13, 10, 26, 10 };
    readonly StringWriter log = new StringWriter();

    public JobTests()
    {
        Console.SetOut(log);
        PlayerPrefs.DeleteAll();
        Host.Start(NoSheet);
    }

    static string Do(params string[] commands)
    {
        string screen = null;
        foreach (var command in commands) screen = Host.Do(command);
        return screen;
    }

    static int Pref(string key) => PlayerPrefs.GetInt(key);
    static int Cash => Pref("Hard_Drive_Total_Cash");
    static string Scene => SceneManager.GetActiveScene().name;
    static PlayArea P => PlayArea.instance;
    static GoogleMobileAdsDemoScript Ads => GoogleMobileAdsDemoScript.Instance;
    static Splash Menu => Splash.instance;
    string Log => log.ToString();
    static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 0.01f, $"{expected} != {actual}");
    static float Turned(float before, float after) => ((after - before) % 360 + 360) % 360;

    // A launch with what the device saved, after the first launch has set it up.
    void Relaunch(string sheet = NoSheet, string key = null, int value = 0)
    {
        Do("wait 3");
        if (key != null) PlayerPrefs.SetInt(key, value);
        log.GetStringBuilder().Clear();
        Host.Start(sheet);
    }

    static void Race(int level = 1)
    {
        Do("wait 3");
        PlayerPrefs.SetInt("Map_Unlock", Math.Max(level, Pref("Map_Unlock")));
        Do($"click SelectLevel.Select {level}", "wait 4");
    }

    static void Endless() => Do("wait 3", "click Splash.ModeClick 1", "wait 4");

    static void CrashOut()
    {
        P.crashed = 0;
        Do("enter Crashed", "wait 0.3");
    }

    // Serves the marketing sheet at /sheet and the poster everywhere else; it also answers as a
    // proxy, for the connectivity probe.
    sealed class Server : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        public readonly string url;

        public Server(Func<string, string> sheet)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            url = $"http://127.0.0.1:{port}/";
            listener.Prefixes.Add($"http://+:{port}/");
            listener.Start();
            Task.Run(async () =>
            {
                while (true)
                {
                    var context = await listener.GetContextAsync();
                    var body = context.Request.Url.AbsolutePath == "/sheet" ? Encoding.UTF8.GetBytes(sheet(url)) : Png;
                    await context.Response.OutputStream.WriteAsync(body);
                    context.Response.Close();
                }
            });
        }

        public void Dispose() => listener.Close();
    }

    [Fact]
    public void J1_LaunchAnimatesLoadingThenOpensTheMenuAfterTwoSeconds()
    {
        var text = Object.FindObjectsOfType<UnityEngine.UI.Text>().Single();
        Assert.Equal("LOADING.", text.text);
        Do("wait 0.5");
        Assert.Equal("LOADING..", text.text);
        Do("wait 1.45");
        Assert.Equal("Loading_Start", Scene);
        Do("wait 0.1");
        Assert.Equal("Splash", Scene);
    }

    [Fact]
    public void J2_ServicesSetUpOnceAndStayOneAcrossScenes()
    {
        AndroidNotificationManager.Instance.scheduled.Add(new AndroidNotificationBuilder(99, "old", "old", 1));
        Do("wait 3.5");
        Assert.Equal((1, 1, 0, 3), (Pref("Map_Unlock"), Pref("Car_0Lock"), Cash, Pref("ShowAdd")));
        var reminder = Assert.Single(AndroidNotificationManager.Instance.scheduled);
        Assert.Equal((86400, true, 86400), (reminder.time, reminder.repeating, reminder.repeatDelay));
        Assert.Contains("Analytics: tracking started", Log);
        Assert.Contains("AdMob: interstitial loaded", Log);
        Assert.Contains("Billing: connected, no purchase", Log);
        Assert.True(AndroidAdMob.Client.banner.IsVisible);
        Assert.True(Chartboost.hasInterstitial(CBLocation.HomeScreen));
        Assert.True(Advertisement.IsReady("rewardedVideo"));
        Assert.False(Ads.TryAgain.GetComponentInParent<Canvas>().enabled);
        Assert.Equal(0, Pref("ExtremeRemoveAds"));

        var first = Ads;
        PlayerPrefs.SetInt("Map_Unlock", 5);
        Do("click SelectLevel.Select 1", "wait 4", "click PlayArea.HomeClick", "wait 3");
        Assert.Same(first, Object.FindObjectsOfType<GoogleMobileAdsDemoScript>().Single());
        Assert.Equal(5, Pref("Map_Unlock"));
        Relaunch();
        Do("wait 3");
        Assert.Equal(5, Pref("Map_Unlock"));
    }

    [Fact]
    public void J3_PosterShowsTheSheetsPictureAndOpensItsLink()
    {
        using var server = new Server(url => $"{url}p.png,https://example.org/app,App");
        Host.Start(server.url + "sheet");
        Do("wait 3");
        Assert.Equal(Png, ((Texture2D)Menu.posterImage.texture).data);
        Assert.True(Menu.bg.IsPlaying("Open"));
        Assert.False(AndroidAdMob.Client.banner.IsVisible);
        Do("click Splash.PosterClick");
        Assert.Contains("OpenURL: https://example.org/app", Log);
    }

    [Fact]
    public void J4_CoinsShowAndFreeCashVideoAddsAHundred()
    {
        Relaunch(NoSheet, "Hard_Drive_Total_Cash", 1250);
        Do("wait 3");
        Assert.Equal("1,250", Menu.coinsText.text);
        Do("click Splash.FreeCashClick");
        Assert.Equal((1350, "100", "1,350"), (Cash, Menu.EarnText.text, Menu.coinsText.text));
        Assert.True(Menu.Congrats.IsPlaying("AlertOpen") && Menu.FreeCash.IsPlaying("AlertClose"));

        Advertisement.isInitialized = false;
        Do("click Splash.FreeCashClick");
        Assert.True(Ads.TryAgain.IsPlaying("AlertOpen"));
        Assert.Equal(1350, Cash);
    }

    [Fact]
    public void J5_CarsShowTheirLockAndAnUnlockedCarIsTheOneRaced()
    {
        Do("wait 3");
        Assert.Equal((true, false), (Menu.Cars[0].activeSelf, Menu.carLock.activeSelf));
        Do("click Splash.NextCarClick");
        Assert.Equal((false, true, true, 0), (Menu.Cars[0].activeSelf, Menu.Cars[1].activeSelf, Menu.carLock.activeSelf, Pref("UserCar")));
        Do("click Splash.UnlockCarClick");
        Assert.Equal((1, false, 1), (Pref("Car_1Lock"), Menu.carLock.activeSelf, Pref("UserCar")));
        Do("click SelectLevel.Select 1", "wait 4");
        Assert.Equal("Car_1(Clone)", P.Car.name);
        Do("enter FinishPoint", "wait 8", "click PlayArea.HomeClick", "wait 3");
        Assert.Equal((true, false, 1), (Menu.Cars[1].activeSelf, Menu.carLock.activeSelf, Pref("UserCar")));
        Do("click SelectLevel.Select 2", "wait 4");
        Assert.Equal("Car_1(Clone)", P.Car.name);
    }

    [Fact]
    public void J6_ModeChoosesLevelsOrEndlessAndSoundTogglesTheMusic()
    {
        Do("wait 3", "click Splash.SoundClick");
        Assert.Equal((1, true), (Pref("soundImage"), BGSound.Instance.BackGroundSound.isPlaying));
        Do("click Splash.ModeClick 1", "wait 4");
        Assert.Equal(("Playarea", 1, 5), (Scene, Pref("Mode"), P.EndlessMaps.Count));
        Assert.True(BGSound.Instance.Playarea.isPlaying && !BGSound.Instance.BackGroundSound.isPlaying);
        Do("click PlayArea.HomeClick", "wait 3", "click Splash.SoundClick", "click Splash.ModeClick 0", "wait 0.5");
        Assert.Equal(("Splash", 0, 0, false), (Scene, Pref("Mode"), Pref("soundImage"), BGSound.Instance.BackGroundSound.isPlaying));
        Do("click SelectLevel.Select 1", "wait 4");
        Assert.False(BGSound.Instance.Playarea.isPlaying);
        Assert.Empty(P.EndlessMaps);
    }

    [Fact]
    public void J7_OnlyAnUnlockedLevelOpensLoading()
    {
        Do("wait 3", "click SelectLevel.Select 2", "wait 0.5");
        Assert.Equal(("Splash", 0), (Scene, Pref("Level")));
        Do("click SelectLevel.Select 1", "wait 0.1");
        Assert.Equal(("Loading", 1, true), (Scene, Pref("Level"), BGSound.Instance.BTSound.isPlaying));
    }

    [Fact]
    public void J8_LoadingStoresTheLevelsMapAndTargetThenOpensPlayarea()
    {
        Do("wait 3", "click SelectLevel.Select 1", "wait 0.1");
        Assert.Equal(("Loading", 2, 120), (Scene, Pref("MapLevel"), Pref("TargetTime")));
        Do("wait 2.85");
        Assert.Equal("Loading", Scene);
        Do("wait 0.1");
        Assert.Equal("Playarea", Scene);
    }

    [Fact]
    public void J9_LevelRaceSetsUpTheMapCarTimerAndCamera()
    {
        Race();
        Assert.Equal(new[] { 1 }, Enumerable.Range(0, 45).Where(i => P.Map_SavePoints[i].activeSelf));
        Assert.NotNull(GameObject.Find("Level_2(Clone)"));
        Near(new Vector3(1, 0.6f, -10), P.Car.transform.position);
        Assert.Equal(1, P.Car.transform.eulerAngles.y, 2);
        Assert.Equal("1", P.Level_No.text);
        Assert.All(P.AllCanvas, canvas => Assert.False(canvas.enabled));
        Assert.False(P.cashObject.activeSelf);
        Assert.False(AndroidAdMob.Client.banner.IsVisible);
        Assert.Same(P.Car, RCC_Camera.instance.target);
        Assert.Equal(6, (RCC_Camera.instance.transform.position - P.Car.transform.position).magnitude, 2);
        Do("wait 60");
        Assert.Equal("01:00", P.Timer.text);
    }

    [Fact]
    public void J10_CheckpointSavesThePoseAndACrashRespawnsThere()
    {
        Race();
        var point = GameObject.FindGameObjectsWithTag("Waypoint")[0];
        Do("enter Waypoint");
        Assert.False(point.activeSelf);
        Near(point.transform.position + new Vector3(0, 0.5f, 0), P.CarScript.SavePoint);
        Assert.True(P.SavePoint.IsPlaying("default") && BGSound.Instance.CheckPoint.isPlaying);

        P.Car.transform.position = new Vector3(50, 0, 50);
        Do("enter Crashed", "wait 1.9");
        Near(new Vector3(50, 0, 50), P.Car.transform.position);
        Do("wait 0.2");
        Near(P.CarScript.SavePoint, P.Car.transform.position);
        Assert.Equal(10, P.Car.transform.eulerAngles.y, 2);
        Assert.False(P.GameOver);

        Do("enter Particle", "wait 0.3");
        Assert.True(P.GameOver && P.Crashed.IsPlaying("AlertOpen"));
        Assert.Equal(RigidbodyConstraints.FreezeAll, P.Car.GetComponent<Rigidbody>().constraints);
        Assert.Contains("Failed | Level_1", Log);
        Assert.Contains("AdMob: interstitial shown", Log);
    }

    [Fact]
    public void J11_FinishScoresStarsPaysAndUnlocksTheNextLevel()
    {
        Race();
        Do("enter FinishPoint");
        Assert.False(P.RCCV3.engineRunning);
        Assert.True(BGSound.Instance.Victory.isPlaying);
        Assert.Equal((3f, 180f), (RCC_Camera.instance.TPSDistance, RCC_Camera.instance.Angle));
        Do("wait 8");
        Assert.NotNull(GameObject.Find("Level_2(Clone)/Fireworks(Clone)"));
        Assert.All(P.Stars, star => Assert.True(star.IsPlaying("default")));
        Assert.True(BGSound.Instance.StarSound.isPlaying);
        Assert.Equal(("300", 3, 300, 2, 2), (P.EarnCash.text, Pref("Mode_0_1_Star"), Cash, Pref("Level"), Pref("Map_Unlock")));
        Assert.True(P.Congratulations.IsPlaying("AlertOpen"));
        Assert.Contains("Success | Level_1", Log);
        Assert.Contains("AdMob: interstitial shown", Log);
    }

    [Fact]
    public void J12_EndlessRunRecyclesChunksAndPaysCheckpoints()
    {
        Endless();
        Assert.NotNull(GameObject.Find("Start(Clone)"));
        Assert.Equal(new[] { "0", "1", "2", "3", "4" }, P.EndlessMaps.Select(m => m.name));
        Assert.Same(GameObject.Find("4/FinishPoint").transform, P.EndlessMaps[0].GetComponent<MapPooling>().finishPoint);
        Near(new Vector3(-11.8f, 0.578f, 100.2f), P.Car.transform.position);
        Assert.Equal(90, P.Car.transform.eulerAngles.y, 2);
        Assert.False(P.Level_Object.activeSelf);
        Assert.Equal("05:59", P.Timer.text);

        Do("enter PoolForward 0");
        Near(new Vector3(580, 0, 100), P.EndlessMaps[0].transform.position);
        Assert.Equal((1, "1"), (P.MapPoolNo, P.MapPoolName));
        Do("enter Waypoint 1");
        Assert.Equal((40, "40"), (Cash, P.cashText.text));
    }

    [Fact]
    public void J12_J13_TimeOverEndsTheRunAndARefuelVideoGivesSixMinutes()
    {
        Endless();
        Do("wait 360");
        Assert.True(P.GameOver && P.TimeOver.IsPlaying("AlertOpen"));
        Assert.False(P.RCCV3.engineRunning);
        Assert.Contains("AdMob: interstitial shown", Log);
        Do("click PlayArea.WatchVideoToRefuel", "wait 1");
        Assert.True(P.RCCV3.engineRunning && P.TimeOver.IsPlaying("AlertClose"));
        Assert.Equal(("05:59", false), (P.Timer.text, P.Refuel.interactable));
        Do("wait 4.1");
        Assert.True(P.Refuel.interactable);
    }

    [Fact]
    public void J13_VideosInPlayResumeOrSayWhyNot()
    {
        Race();
        Do("net off", "click PlayArea.WatchVideoToResume");
        Assert.True(P.NoInternet.IsPlaying("AlertOpen"));
        CrashOut();
        Do("net on", "click PlayArea.WatchVideoToResume");
        Assert.True(P.Crashed.IsPlaying("AlertClose") && P.Congrats.IsPlaying("AlertOpen"));
        Near(P.CarScript.SavePoint, P.Car.transform.position);
        Assert.Equal((RigidbodyConstraints.None, false, false), (P.Car.GetComponent<Rigidbody>().constraints, P.GameOver, P.Resume.interactable));
        Do("wait 5");
        Assert.True(P.Resume.interactable);

        Advertisement.isInitialized = false;
        Do("click PlayArea.WatchVideoToResume");
        Assert.True(Ads.TryAgain.IsPlaying("AlertOpen"));
        Do("click GoogleMobileAdsDemoScript.CloseTryAgain");
        Assert.True(Ads.TryAgain.IsPlaying("AlertClose"));
    }

    [Fact]
    public void J14_PauseResumeAndNavigation()
    {
        Race();
        Do("click PlayArea.PauseClick", "wait 0.9");
        Assert.Equal((0f, 1f, "PauseOpen"), (AudioListener.volume, Time.timeScale, P.Pause.clip));
        Do("wait 0.2");
        var timer = P.Timer.text;
        Do("wait 2");
        Assert.Equal((0f, timer), (Time.timeScale, P.Timer.text));
        Do("click PlayArea.ResumeClick");
        Assert.Equal((1f, 1f, "PauseClose"), (AudioListener.volume, Time.timeScale, P.Pause.clip));
        Do("click PlayArea.PauseClick", "wait 0.5", "click PlayArea.ResumeClick", "wait 1");
        Assert.Equal(1f, Time.timeScale);

        Do("click PlayArea.CloseCongratsClick", "click PlayArea.CloseNoInternetClick", "click PlayArea.CloseCongratulationsClick", "click PlayArea.CloseFullVideoClick");
        Assert.All(new[] { P.Congrats, P.NoInternet, P.Congratulations, P.FullVideo }, alert => Assert.Equal("AlertClose", alert.clip));
        Do("click PlayArea.RestartClick", "wait 0.1");
        Assert.Equal(("Loading", 1), (Scene, Pref("Level")));
        Do("wait 3", "enter FinishPoint", "wait 8", "click PlayArea.RetryClick", "wait 0.1");
        Assert.Equal(("Loading", 1), (Scene, Pref("Level")));
        Do("wait 3", "click PlayArea.HomeClick", "wait 0.3");
        Assert.Equal(("Loading_Start", 1), (Scene, Pref("RateClick")));
        Assert.Contains("Analytics screen: Home_Screen", Log);
    }

    [Fact]
    public void J15_InterstitialsLoadWhenMissingAndPauseAudioWhileOpen()
    {
        Relaunch(NoSheet, "ExtremeRemoveAds", 1);
        Race();
        PlayerPrefs.SetInt("ExtremeRemoveAds", 0);
        var proxy = HttpClient.DefaultProxy;
        using var server = new Server(url => "");
        HttpClient.DefaultProxy = new WebProxy(server.url);
        try
        {
            CrashOut();
        }
        finally
        {
            HttpClient.DefaultProxy = proxy;
        }
        Assert.Contains("Interstitial is not ready yet.", Log);
        Assert.DoesNotContain("shown", Log);
        Assert.True(Chartboost.hasInterstitial(CBLocation.HomeScreen));

        bool pausedWhileOpen = false;
        AndroidAdMob.Client.OnInterstitialOpened += () => pausedWhileOpen = AudioListener.pause;
        Do("click PlayArea.HomeClick", "wait 0.2");
        Assert.Contains("AdMob: interstitial shown", Log);
        Assert.Contains("didDisplayInterstitial: HomeScreen", Log);
        Assert.True(pausedWhileOpen);
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void J16_AnalyticsGetsScreensAndTheFrameRateEveryTenSeconds()
    {
        Race();
        Assert.Contains("Analytics screen: PlayArea_Screen", Log);
        Do("wait 8.5");
        Assert.DoesNotContain("FPS", Log);
        Do("wait 0.6");
        Assert.Contains("Analytics event: Device | FPS : 60 | Every 10 Second | 1", Log);
    }

    [Fact]
    public void J17_RateUsAndMoreGamesOpenTheStore()
    {
        Do("wait 3", "click GoogleMobileAdsDemoScript.RateUs", "click GoogleMobileAdsDemoScript.MoreGames");
        Assert.Contains("OpenURL: " + Ads.rateUsLink, Log);
        Assert.Contains("OpenURL: https://play.google.com/store/apps/developer?id=", Log);
    }

    [Fact]
    public void J18_OneSoundObjectPlaysTheClicksAndKeepsTheListener()
    {
        Do("wait 3");
        var sound = BGSound.Instance;
        Assert.False(sound.BTSound.isPlaying);
        Do("click Splash.NextCarClick");
        Assert.True(sound.BTSound.isPlaying);
        Do("click SelectLevel.Select 1", "wait 4");
        Assert.Null(sound.GetComponent<AudioListener>());
        Assert.NotNull(RCC_Camera.instance.GetComponent<AudioListener>());
        Do("click PlayArea.HomeClick", "wait 3");
        Assert.Same(sound, Object.FindObjectsOfType<BGSound>().Single());
        Assert.NotNull(sound.GetComponent<AudioListener>());
    }

    [Fact]
    public void J19_MenuEffectsScaleTheButtonFadeInAndMoveTheCamera()
    {
        Do("wait 2.5");
        Assert.InRange(GUI.color.a, 0.55f, 0.7f);
        var size = Object.FindObjectsOfType<BTScale>().Single().GetComponent<RectTransform>().sizeDelta;
        Assert.Equal(240, size.x, 2);
        Assert.Equal(96, size.y, 2);
        var camera = Object.FindObjectsOfType<MoveCamera>().Single().transform;
        var from = camera.position;
        Do("wait 0.8");
        Assert.Equal(0, GUI.color.a);
        Assert.NotEqual(from, camera.position);
    }

    [Fact]
    public void J19_MapEffectsMoveAndPauseOnTheirOwnClocks()
    {
        Race();
        var fire = GameObject.Find("Level_2(Clone)/Fire").GetComponent<CapsuleCollider>();
        var gas = RCC_MobileButtons.instance.gasButton;
        var body = GameObject.Find("Car_0(Clone)/Body").GetComponent<Car_Body>();
        Assert.Equal(0.6f, body.new_Pos.y, 3);
        Assert.Equal(0.5f, body.transform.localPosition.y, 3);
        Assert.True(fire.enabled);
        float mill = GameObject.Find("Windmill").transform.eulerAngles.y, fan = GameObject.Find("Fan").transform.eulerAngles.z;
        float round = GameObject.Find("Level_2(Clone)/1").transform.eulerAngles.z;
        gas.pressing = true;
        Do("wait 0.3");
        Assert.False(fire.enabled);
        Assert.InRange(gas.transform.localScale.y, 1.1f, 1.2f);
        Assert.Equal(0.3f * 45, Turned(mill, GameObject.Find("Windmill").transform.eulerAngles.y), 1);
        Assert.Equal(0.3f * 25, Turned(fan, GameObject.Find("Fan").transform.eulerAngles.z), 1);
        Assert.Equal(360 - 0.3f * 30, Turned(round, GameObject.Find("Level_2(Clone)/1").transform.eulerAngles.z), 1);
        Assert.Equal(Mathf.PingPong(Time.time, 1), Object.FindObjectsOfType<Color_Points>().Single().mat.GetColor("_Color").g, 3);

        gas.pressing = false;
        GameObject.Find("Level_2(Clone)/2").SendMessage("OnTriggerEnter", GameObject.Find("Round").GetComponent<Collider>());
        round = GameObject.Find("Level_2(Clone)/1").transform.eulerAngles.z;
        Do("wait 2.9");
        Assert.Equal(round, GameObject.Find("Level_2(Clone)/1").transform.eulerAngles.z);
        Assert.InRange(gas.transform.localScale.y, 1.45f, 1.5f);
        Assert.Equal(4, GameObject.Find("Helicopter").GetComponent<splineMove>().currentPoint);
        Do("wait 0.2");
        Assert.NotEqual(round, GameObject.Find("Level_2(Clone)/1").transform.eulerAngles.z);
        Do("wait 1");
        Assert.True(fire.enabled);
        Do("wait 3");
        Assert.Equal(4, GameObject.Find("Helicopter").GetComponent<splineMove>().currentPoint);
        Do("wait 1.5");
        Assert.Equal(6, GameObject.Find("Helicopter").GetComponent<splineMove>().currentPoint);
    }

    [Fact]
    public void LoadingLeavesMapAndTargetForALevelOutsideTheRange()
    {
        Race();
        CrashOut();
        Do("click PlayArea.RetryClick", "wait 4");
        Assert.Equal((0, 2, 120), (Pref("Level"), Pref("MapLevel"), Pref("TargetTime")));
        Assert.NotNull(GameObject.Find("Level_2(Clone)"));
    }

    [Fact]
    public void StarsPayFullHalfOrAThirdAndKeepTheBest()
    {
        Race();
        Do("enter Crashed", "wait 2.5", "enter FinishPoint", "wait 8");
        Assert.Equal(("150", 2), (P.EarnCash.text, Pref("Mode_0_1_Star")));
        Do("click PlayArea.RetryClick", "wait 4", "enter Crashed", "wait 125", "enter FinishPoint", "wait 8");
        Assert.Equal(("100", 2, 250), (P.EarnCash.text, Pref("Mode_0_1_Star"), Cash));

        Do("click PlayArea.HomeClick");
        Race(45);
        Do("enter FinishPoint", "wait 8");
        Assert.Equal((3, 45, 46), (Pref("Mode_0_45_Star"), Pref("Level"), Pref("Map_Unlock")));
    }

    [Fact]
    public void CrashesEndTheRunOnTheLastLifeAndThenTriggersAreIgnored()
    {
        Race();
        P.crashed = 1;
        Do("enter Crashed", "wait 2.1");
        Assert.False(P.GameOver);
        Assert.Null(P.Crashed.clip);
        Do("enter Crashed", "wait 3");
        Assert.True(P.GameOver && P.Crashed.IsPlaying("AlertOpen"));
        var point = GameObject.FindGameObjectsWithTag("Waypoint")[0];
        Do("enter Waypoint");
        Assert.True(point.activeSelf);
    }

    [Fact]
    public void EndlessPoolingChecksFacingAndNameWrapsAndRestoresThePreviousCheckpoint()
    {
        Endless();
        P.Car.transform.rotation = Quaternion.Euler(0, 270, 0);
        Do("enter PoolForward 0");
        Assert.Equal(0, P.MapPoolNo);
        P.Car.transform.rotation = Quaternion.Euler(0, 100, 0);
        Do("enter PoolForward 0", "enter PoolForward 1");
        Assert.Equal((1, "1"), (P.MapPoolNo, P.MapPoolName));
        Do("enter PoolForward 2", "enter PoolForward 3", "enter PoolForward 4", "enter PoolForward 0");
        Assert.Equal((0, "0"), (P.MapPoolNo, P.MapPoolName));
        Near(new Vector3(980, 0, 100), P.EndlessMaps[4].transform.position);

        var first = GameObject.FindGameObjectsWithTag("Waypoint").First(w => w.transform.parent.name == "0");
        var second = GameObject.FindGameObjectsWithTag("Waypoint").First(w => w.transform.parent.name == "1");
        Do("enter Waypoint 0", "enter Waypoint 1", "wait 0.9");
        Assert.False(first.activeSelf || second.activeSelf);
        Do("wait 0.2");
        Assert.True(first.activeSelf);
        Assert.False(second.activeSelf);
        Assert.Equal(80, Cash);
    }

    [Fact]
    public void AdFreePurchaseSkipsTheBannerAndEveryInterstitial()
    {
        Relaunch(NoSheet, "ExtremeRemoveAds", 1);
        Race();
        CrashOut();
        Do("click PlayArea.HomeClick", "wait 0.5");
        Assert.Null(AndroidAdMob.Client.banner);
        Assert.DoesNotContain("interstitial", Log);
        Assert.DoesNotContain("Interstitial", Log);
    }

    [Fact]
    public void WithNoVideoTryAgainOpensAndFreeCashClosesOnlyForItsOwnOffer()
    {
        Do("wait 3");
        Advertisement.isInitialized = false;
        Menu.need = true;
        Do("click Splash.FreeCashClick");
        Assert.True(Ads.TryAgain.IsPlaying("AlertOpen"));
        Menu.need = false;
        Do("click Splash.UnlockCarClick");
        Assert.Null(Menu.FreeCash.clip);
        Do("click Splash.FreeCashClick");
        Assert.Equal("AlertClose", Menu.FreeCash.clip);

        Advertisement.Initialize("game");
        Menu.FreeCash.clip = null;
        Menu.need = true;
        Do("click Splash.FreeCashClick");
        Assert.Equal((100, null), (Cash, Menu.FreeCash.clip));
    }

    [Fact]
    public void PosterStaysShutForTheGamesOwnLinkAndOffline()
    {
        using var server = new Server(url => $"{url}p.png,{Ads.rateUsLink},Self");
        Host.Start(server.url + "sheet");
        Do("wait 3");
        Assert.Null(Menu.posterImage.texture);
        Assert.True(AndroidAdMob.Client.banner.IsVisible);

        Relaunch(server.url + "sheet");
        Do("net off", "wait 3");
        Assert.Contains("Not Connected", Log);
        Assert.Null(Menu.posterImage.texture);
        Assert.Null(Menu.bg.clip);
    }
}
