/*
 * Runs one driving session. Awake reads the Mode, MapLevel and UserCar PlayerPrefs, spawns either
 * a level map or the endless start plus five endless segments, and then spawns and places the car.
 * Update drives the on-screen timer until GameOver is set. It counts up in level mode and down
 * from 360 seconds in endless mode. GameWin, GameCrashed and TimesUp set GameOver and stop the
 * car, and ResumeGame, ResumeDirect and RefuelGame clear it and unfreeze the car. Results are
 * saved to PlayerPrefs: best stars per level, total cash, next Level and Map_Unlock.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class PlayArea : MonoBehaviour
{

    RCC_Settings RCCSettingsInstance;
    private RCC_Settings RCCSettings
    {
        get
        {
            if (RCCSettingsInstance == null)
            {
                RCCSettingsInstance = RCC_Settings.Instance;
            }

            return RCCSettingsInstance;
        }
    }
    /// <summary>
    /// Crashes still allowed before one ends the run. While it is above zero, each GameCrashed
    /// decrements it and resumes after 2 seconds. Starting at 50, the 51st crash ends the session.
    /// </summary>
    public int crashed = 50;
    public Animation Pause;
    public Animation Crashed;
    public Animation Congratulations;
    public Animation TimeOver;
    public Animation NoInternet;
    public Animation Congrats;
    public Animation SavePoint;
    public Animation FullVideo;
    public Animation congratsText;
    public Canvas[] AllCanvas;
    public Animation[] Stars;
    public Text Timer, EarnCash, cashText;
    public Button Resume, Refuel;
    public Text Level_No;
    public GameObject Level_Object;
    public GameObject cashObject, distanceObject;
    public bool GameOver;
    /// <summary>
    /// Counted on every GameCrashed call; WinEffects grants the no-crash star only while it is
    /// still zero.
    /// </summary>
    int noOfCrashed;

    public RCC_CarControllerV3 RCCV3;
    public CarDrive CarScript;
    public GameObject Car;
    /// <summary>
    /// Indexed by MapLevel − 1 in level mode, so MapLevel 1 uses element 0; the rotations are Euler
    /// angles.
    /// </summary>
    public Vector3[] CarPositions;
    public Vector3[] CarRotations;
    public GameObject[] Map_SavePoints;
    /// <summary>
    /// Indexed by Level − 1; WinEffects pays the whole entry, half of it or a third of it for 3, 2
    /// or 1 stars.
    /// </summary>
    public int[] RewardPoints;

    /// <summary>
    /// Static reference assigned in Awake; a later PlayArea overwrites it.
    /// </summary>
    public static PlayArea instance;


    void Awake()
    {
        instance = this;


        // Mode 0 is level mode: it activates the save point for MapLevel and loads
        // Resources/Maps/Level_<MapLevel>, and the cash and distance displays are hidden.
        if (PlayerPrefs.GetInt("Mode") == 0)
        {
            Map_SavePoints[PlayerPrefs.GetInt("MapLevel") - 1].SetActive(true);
            Instantiate(Resources.Load("Maps/Level_" + PlayerPrefs.GetInt("MapLevel")));

            cashObject.SetActive(false);
            distanceObject.SetActive(false);
        }
        else
        {
            // Any other Mode is endless: Endless/Start and segments 0 to 4 are instantiated, and
            // the segments are kept in EndlessMaps. The level label is hidden and the countdown
            // starts at 360 seconds, shown as 06:00.
            Instantiate(Resources.Load("Endless/Start"));
            EndlessMaps.Add(Instantiate(Resources.Load("Endless/0")) as GameObject);
            EndlessMaps.Add(Instantiate(Resources.Load("Endless/1")) as GameObject);
            EndlessMaps.Add(Instantiate(Resources.Load("Endless/2")) as GameObject);
            EndlessMaps.Add(Instantiate(Resources.Load("Endless/3")) as GameObject);
            EndlessMaps.Add(Instantiate(Resources.Load("Endless/4")) as GameObject);

            Level_Object.SetActive(false);

            timerCounter = 360;

            // Renames each segment to its list index, "0" to "4", replacing the "(Clone)" suffix
            // that Instantiate adds. FindFinishPoint is called in a second loop, after every
            // segment has been renamed.
            for (int count = 0; count < EndlessMaps.Count; count++)
            {
                EndlessMaps[count].name = count.ToString();
            }

            foreach (GameObject obj in EndlessMaps)
            {
                obj.GetComponent<MapPooling>().FindFinishPoint();
            }

        }

        // The car comes from Resources/Cars/Car_<UserCar>. CarScript and RCCV3 are taken from it,
        // and the win, crash, timeout and resume paths depend on both.
        Car = Instantiate(Resources.Load("Cars/Car_" + PlayerPrefs.GetInt("UserCar"))) as GameObject;

        CarScript = Car.GetComponent<CarDrive>();
        RCCV3 = Car.GetComponent<RCC_CarControllerV3>();

        if (PlayerPrefs.GetInt("Mode") == 0)
        {
            Car.transform.position = CarPositions[PlayerPrefs.GetInt("MapLevel") - 1];
            Car.transform.rotation = Quaternion.Euler(CarRotations[PlayerPrefs.GetInt("MapLevel") - 1]);
        }
        else
        {
            // Fixed endless spawn point; the 90 degree yaw points the car's forward axis along
            // world +X.
            Car.transform.position = new Vector3(-11.8f, 0.578f, 100.2f);
            Car.transform.rotation = Quaternion.Euler(0, 90, 0);
        }

        // Disables every canvas in AllCanvas after 0.5 seconds of scaled time.
        Invoke("CloseAllCanvas", 0.5f);

        if (GoogleMobileAdsDemoScript.Instance != null)
        {
            GoogleMobileAdsDemoScript.Instance.LogScreen("PlayArea_Screen");
            GoogleMobileAdsDemoScript.PlayAreaScreen = true;
        }


        Level_No.text = PlayerPrefs.GetInt("Level").ToString();

        if (GoogleMobileAdsDemoScript.Instance != null)
        {
            GoogleMobileAdsDemoScript.Instance.HideBanner();
        }
    }

    void CloseAllCanvas()
    {
        foreach (Canvas childObjects in AllCanvas)
        {
            childObjects.enabled = false;
        }
        // Also drops any other pending CloseAllCanvas calls.
        CancelInvoke("CloseAllCanvas");
    }

    void Start()
    {
        // Starts the session at normal speed whatever timeScale was on entry.
        Time.timeScale = 1;

        // Moves the AudioListener from the BGSound object to the RCC camera. The Home, Restart and
        // Retry handlers move it back before loading another scene.
        if (BGSound.Instance != null)
        {
            Destroy(BGSound.Instance.GetComponent<AudioListener>());
        }

        RCC_Camera.instance.gameObject.AddComponent<AudioListener>();
        RCC_Camera.instance.SetPlayerCar(Car);

        if (BGSound.Instance != null)
        {
            VolumeONOFF();
        }

        // Target in seconds; a win earns the time star when the elapsed timer is below it.
        targetCounter = PlayerPrefs.GetInt("TargetTime");
    }

    public List<GameObject> EndlessMaps = new List<GameObject>();

    //Timer

    float timerCounter;
    int targetCounter;
    TimeSpan timeSpan;
    public string MapPoolName = "0(Clone)";
    public int MapPoolNo;
    private int Minutes;
    private int Seconds;

    /// <summary>
    /// The timer freezes whenever GameOver is set, including the 2-second pause after a crash that
    /// still has crashes left.
    /// </summary>
    void Update()
    {
        if (!GameOver)
        {
            TimerDisplay();
        }

    }

    void TimerDisplay()
    {
        if (PlayerPrefs.GetInt("Mode") == 0)
        {
            timerCounter += Time.deltaTime;

            timeSpan = TimeSpan.FromSeconds(timerCounter);
            Minutes = timeSpan.Minutes;
            Seconds = timeSpan.Seconds;

            Timer.text = Minutes.ToString("00") + ":" + Seconds.ToString("00");
        }
        else
        {
            // TimeSpan keeps only the minutes and seconds parts, so 360 shows 06:00 and 59.9 shows
            // 00:59.
            timerCounter -= Time.deltaTime;

            timeSpan = TimeSpan.FromSeconds(timerCounter);
            Minutes = timeSpan.Minutes;
            Seconds = timeSpan.Seconds;

            Timer.text = Minutes.ToString("00") + ":" + Seconds.ToString("00");

            // Runs once, because TimesUp sets GameOver and Update then stops calling TimerDisplay.
            if (timerCounter <= 0)
            {
                TimesUp();
            }
        }
    }

    /// <summary>
    /// Ends an endless run when the countdown reaches zero. It calls KillOrStartEngine, zeroes the
    /// car's velocity and mutes all audio. It then opens the TimeOver panel, and TimeZero freezes
    /// the car 0.2 s later. RefuelGame calls KillOrStartEngine again when play continues.
    /// </summary>
    void TimesUp()
    {
        GameOver = true;

        RCCV3.KillOrStartEngine();
        RCCV3.GetComponent<Rigidbody>().velocity = Vector3.zero;

        AudioListener.volume = 0;

        TimeOver.Play("AlertOpen");
        Invoke("TimeZero", 0.2f);

        if (GoogleMobileAdsDemoScript.Instance != null)
        {
            GoogleMobileAdsDemoScript.Instance.Show_I();
        }
    }

    /// <summary>
    /// BGSound.Instance must exist; Start checks it before calling. Both branches stop the
    /// background track, and only a nonzero soundImage starts the play-area track.
    /// </summary>
    public void VolumeONOFF()
    {
        int volIntimg = PlayerPrefs.GetInt("soundImage");

        if (volIntimg != 0)
        {
            BGSound.Instance.bgStop();
            BGSound.Instance.playAreaPlay();
        }

        else if (volIntimg == 0)
        {
            BGSound.Instance.bgStop();
            BGSound.Instance.playAreaStop();
        }
    }

    public void ClickSound()
    {
        if (BGSound.Instance != null)
        {
            BGSound.Instance.BTEffect();
        }
    }

    /// <summary>
    /// Locks every position and rotation axis of the car's rigidbody; each resume path sets the
    /// constraints back to None.
    /// </summary>
    void TimeZero()
    {
        CarScript.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        CancelInvoke("TimeZero");
    }

    /// <summary>
    /// Stops and zeroes the car and disables the "All Audio Sources" object if one is found. It
    /// switches to victory music and pulls the camera into a close third-person view at angle 180,
    /// then hands off to WinEffects.
    /// </summary>
    public void GameWin()
    {
        GameOver = true;

        RCCV3.KillOrStartEngine();
        RCCV3.GetComponent<Rigidbody>().velocity = Vector3.zero;

        // This local hides the component's own gameObject property inside the method.
        GameObject gameObject = GameObject.Find("All Audio Sources");

        if (gameObject)
        {
            gameObject.SetActive(false);
        }

        if (BGSound.Instance != null)
        {
            BGSound.Instance.playAreaStop();
            BGSound.Instance.Victory.Play();
        }

        RCC_Camera.instance.TPSDistance = 3;
        RCC_Camera.instance.cameraMode = RCC_Camera.CameraMode.TPS;
        RCC_Camera.instance.ResetCamera();
        RCC_Camera.instance.TPSRotationDamping = 0.4f;
        RCC_Camera.instance.Angle = 180;

        StartCoroutine("WinEffects");
    }
    public GameObject winFireworks;
    public Transform Parent;
    public Text distanceText;

    void StarPlay()
    {
        BGSound.Instance.StarSound.Play();
    }

    /// <summary>
    /// After 1 s the car is frozen and fireworks spawn under Parent. After 3 more seconds the stars
    /// and reward are worked out, and after a final 3 s all audio is muted and an interstitial is
    /// requested.
    /// </summary>
    IEnumerator WinEffects()
    {
        yield return new WaitForSeconds(1.0f);

        CarScript.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        Instantiate(winFireworks, Parent);

        yield return new WaitForSeconds(3f);

        // Key that holds the best star count for the current Level.
        string star_str = "Mode_0_" + PlayerPrefs.GetInt("Level") + "_Star";

        int EarnStar = 0;

        // The timer counts elapsed time in level mode, so finishing under TargetTime earns
        // Stars[2].
        if (timerCounter < targetCounter)
        {
            EarnStar += 1;
            Stars[2].Play();
            Invoke("StarPlay", 2.5f);
        }

        if (noOfCrashed == 0)
        {
            EarnStar += 1;
            Stars[1].Play();
            Invoke("StarPlay", 2.0f);
        }

        // Finishing always earns the first star, so EarnStar ends between 1 and 3; the star sounds
        // fire at 1.5, 2.0 and 2.5 s.
        Stars[0].Play();
        Invoke("StarPlay", 1.5f);

        EarnStar += 1;

        int Reward = 0;

        // With an entry of 300, three stars pay 300, two pay 150 and one pays 100. Integer
        // division truncates, so an entry of 100 pays 100, 50 or 33.
        if (EarnStar == 3)
        {
            Reward = RewardPoints[PlayerPrefs.GetInt("Level") - 1];
        }
        else if (EarnStar == 2)
        {
            Reward = RewardPoints[PlayerPrefs.GetInt("Level") - 1] / 2;
        }
        else
        {
            Reward = RewardPoints[PlayerPrefs.GetInt("Level") - 1] / 3;
        }
        
        // "#,#" shows 1500 as "1,500" with the culture's separator, and shows 0 as an empty
        // string.
        EarnCash.text = Reward.ToString("#,#");

        // The stored star count only rises; a worse replay keeps the earlier record.
        if (PlayerPrefs.GetInt(star_str) < EarnStar)
        {
            PlayerPrefs.SetInt(star_str, EarnStar);
        }

        Congratulations.Play("AlertOpen");

        PlayerPrefs.SetInt("Hard_Drive_Total_Cash", (PlayerPrefs.GetInt("Hard_Drive_Total_Cash") + Reward));
        if (GoogleMobileAdsDemoScript.Instance != null)
        {
            GoogleMobileAdsDemoScript.Instance.LogEvent("Success", "Level_" + PlayerPrefs.GetInt("Level"), "Level_Success", 1);
        }

        // LevelUp must come after the reward and the star key are worked out, since both read
        // Level before it advances.
        LevelUp();

        yield return new WaitForSeconds(3f);

        AudioListener.volume = 0;

        if (GoogleMobileAdsDemoScript.Instance != null)
        {
            GoogleMobileAdsDemoScript.Instance.Show_I();
        }

        StopCoroutine("WinEffects");
    }

    /// <summary>
    /// With crashes left, it decrements crashed, sets GameOver to pause the timer and calls
    /// ResumeDirect after 2 s. At zero, it mutes audio, opens the Crashed panel, freezes the car
    /// after 0.2 s and logs the failure.
    /// </summary>
    public void GameCrashed()
    {
        noOfCrashed++;

        if (crashed == 0)
        {
            AudioListener.volume = 0;

            GameOver = true;

            Crashed.Play("AlertOpen");
            Invoke("TimeZero", 0.2f);
            if (GoogleMobileAdsDemoScript.Instance != null)
            {
                GoogleMobileAdsDemoScript.Instance.LogEvent("Failed", "Level_" + PlayerPrefs.GetInt("Level"), "Level_Failed", 1);
                GoogleMobileAdsDemoScript.Instance.Show_I();
            }
        }
        else
        {
            crashed--;

            GameOver = true;
            Invoke("ResumeDirect", 2f);
        }
    }



    /// <summary>
    /// Set by LevelUp only when Level actually advanced, which lets RetryClick tell a raised 45
    /// from the cap.
    /// </summary>
    bool levelRaised;

    /// <summary>
    /// Level is capped at 45. Map_Unlock becomes Level + 1 whenever it is lower; for example,
    /// winning level 7 with Map_Unlock 7 stores 8. That step runs even when Level stays at 45.
    /// </summary>
    void LevelUp()
    {
        int level = PlayerPrefs.GetInt("Level");

        if (level < 45)
        {
            PlayerPrefs.SetInt("Level", level + 1);
            levelRaised = true;
        }

        int mapNo = PlayerPrefs.GetInt("Map_Unlock");

        if ((level + 1) > mapNo)
        {
            PlayerPrefs.SetInt("Map_Unlock", level + 1);
        }
    }

    /// <summary>
    /// Mutes at once and stops time 1 s after PauseOpen starts. ResumeClick cancels that pending
    /// PauseGame, so a quick resume is not frozen afterwards.
    /// </summary>
    public void PauseClick()
    {
        ClickSound();
        AudioListener.volume = 0f;
        Pause.Play("PauseOpen");
        Invoke("PauseGame", 1f);
    }

    void PauseGame()
    {
        Time.timeScale = 0f;
        CancelInvoke("PauseGame");
    }
    public void ResumeClick()
    {
        ClickSound();
        CancelInvoke("PauseGame");
        Time.timeScale = 1f;
        AudioListener.volume = 1f;
        Pause.Play("PauseClose");
    }

    /// <summary>
    /// Restores time, volume and the BGSound listener, sets Scene to 0 and RateClick to 1, and
    /// loads Loading_Start.
    /// </summary>
    public void HomeClick()
    {
        ClickSound();
        Time.timeScale = 1f;
        AudioListener.volume = 1f;

        Destroy(RCC_Camera.instance.gameObject.GetComponent<AudioListener>());

        if (BGSound.Instance != null)
        {
            BGSound.Instance.gameObject.AddComponent<AudioListener>();
        }

        PlayerPrefs.SetInt("Scene", 0);
        PlayerPrefs.SetInt("RateClick", 1);

        if (GoogleMobileAdsDemoScript.Instance != null)
        {
            GoogleMobileAdsDemoScript.Instance.LogScreen("Home_Screen");
            GoogleMobileAdsDemoScript.PlayAreaScreen = false;
            GoogleMobileAdsDemoScript.Instance.Show_I();
        }

        SceneManager.LoadScene("Loading_Start");
    }

    /// <summary>
    /// Same teardown as HomeClick, but it sets Scene to 1 and loads Loading, leaving Level
    /// unchanged, unlike RetryClick.
    /// </summary>
    public void RestartClick()
    {
        ClickSound();
        Time.timeScale = 1f;
        AudioListener.volume = 1f;

        Destroy(RCC_Camera.instance.gameObject.GetComponent<AudioListener>());

        if (BGSound.Instance != null)
        {
            BGSound.Instance.gameObject.AddComponent<AudioListener>();
        }

        PlayerPrefs.SetInt("Scene", 1);

        if (GoogleMobileAdsDemoScript.Instance != null)
        {
            GoogleMobileAdsDemoScript.Instance.LogEvent("Restart", "Level_" + PlayerPrefs.GetInt("Level"), "Level_Restart", 1);
        }

        SceneManager.LoadScene("Loading");
    }

    public void RetryClick()
    {
        ClickSound();
        Time.timeScale = 1f;
        AudioListener.volume = 1f;

        Destroy(RCC_Camera.instance.gameObject.GetComponent<AudioListener>());

        if (BGSound.Instance != null)
        {
            BGSound.Instance.gameObject.AddComponent<AudioListener>();
        }

        int level = PlayerPrefs.GetInt("Level");

        if (level < 45 || levelRaised)
        {
            // This lowers "Level" by one, presumably to undo the advance made after a win; at 45
            // only when a win on 44 raised it there.
            PlayerPrefs.SetInt("Level", level - 1);
        }

        PlayerPrefs.SetInt("Scene", 1);

        if (GoogleMobileAdsDemoScript.Instance != null)
        {
            GoogleMobileAdsDemoScript.Instance.LogEvent("Retry", "Level_" + PlayerPrefs.GetInt("Level"), "Level_Retry", 1);
        }

        SceneManager.LoadScene("Loading");
    }

    /// <summary>
    /// With no network, only the NoInternet panel opens. Otherwise it sets EarnCash and ResumeTime
    /// to false before Show_R and keeps Resume disabled for 5 s. WatchVideoToRefuel differs only in
    /// setting ResumeTime to true and disabling Refuel.
    /// </summary>
    public void WatchVideoToResume()
    {
        ClickSound();

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            NoInternet.Play("AlertOpen");
        }
        else
        {
            if (GoogleMobileAdsDemoScript.Instance != null)
            {
                GoogleMobileAdsDemoScript.EarnCash = false;
                GoogleMobileAdsDemoScript.ResumeTime = false;
                Resume.interactable = false;

                Invoke("EnableVideo", 5);

                GoogleMobileAdsDemoScript.Instance.Show_R();
                GoogleMobileAdsDemoScript.Instance.LogEvent("Clicked", "Reward_Resume", "Clicked to Resume Game", 1);
            }
        }
    }

    public void WatchVideoToRefuel()
    {
        ClickSound();

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            NoInternet.Play("AlertOpen");
        }
        else
        {
            if (GoogleMobileAdsDemoScript.Instance != null)
            {
                GoogleMobileAdsDemoScript.EarnCash = false;
                GoogleMobileAdsDemoScript.ResumeTime = true;
                Refuel.interactable = false;

                Invoke("EnableVideo", 5);

                GoogleMobileAdsDemoScript.Instance.Show_R();
                GoogleMobileAdsDemoScript.Instance.LogEvent("Clicked", "Reward_Refuel", "Clicked to Refuel Game", 1);
            }
        }
    }

    /// <summary>
    /// Re-enables both reward buttons together, whichever one was pressed.
    /// </summary>
    void EnableVideo()
    {
        Resume.interactable = true;
        Refuel.interactable = true;
    }

    /// <summary>
    /// Quiet resume after a survivable crash: no audio, panel or ad changes. It clears GameOver,
    /// calls CarScript.ResumeGame, unfreezes the car and repositions the camera.
    /// </summary>
    public void ResumeDirect()
    {
        GameOver = false;

        CarScript.ResumeGame();

        CarScript.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;

        RCC_Camera.instance.SetPosition();


    }

    /// <summary>
    /// Resume from the Crashed panel: restores volume, swaps Crashed for Congrats and unfreezes the
    /// car. It clears the pressing state of the gas and brake buttons and sets ShowAdd to 3.
    /// </summary>
    public void ResumeGame()
    {
        AudioListener.volume = 1f;

        Crashed.Play("AlertClose");
        Congrats.Play("AlertOpen");

        CarScript.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        CarScript.ResumeGame();

        RCC_Camera.instance.SetPosition();
        RCC_MobileButtons.instance.gasButton.pressing = false;
        RCC_MobileButtons.instance.brakeButton.pressing = false;

        PlayerPrefs.SetInt("ShowAdd", 3);

        GameOver = false;
    }

    /// <summary>
    /// Continues endless mode after TimeOver. It calls KillOrStartEngine as TimesUp did, resets the
    /// countdown to 360 seconds and sets timeScale back to 1.
    /// </summary>
    public void RefuelGame()
    {
        AudioListener.volume = 1f;

        TimeOver.Play("AlertClose");

        CarScript.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        CarScript.GetComponent<RCC_CarControllerV3>().KillOrStartEngine();

        RCC_Camera.instance.SetPosition();
        RCC_MobileButtons.instance.gasButton.pressing = false;
        RCC_MobileButtons.instance.brakeButton.pressing = false;


        GameOver = false;

        timerCounter = 360;

        Time.timeScale = 1;
    }



    /// <summary>
    /// Each close handler plays the click sound and its panel's AlertClose clip.
    /// </summary>
    public void CloseCongratsClick()
    {
        ClickSound();
        Congrats.Play("AlertClose");
    }

    public void CloseNoInternetClick()
    {
        ClickSound();
        NoInternet.Play("AlertClose");
    }

    public void CloseCongratulationsClick()
    {
        ClickSound();
        Congratulations.Play("AlertClose");
    }

    public void CloseFullVideoClick()
    {
        ClickSound();
        FullVideo.Play("AlertClose");
    }

    int totalCashinfreeMode = 0;
    /// <summary>
    /// Adds 40 both to the session cash shown in cashText and to the saved Hard_Drive_Total_Cash;
    /// the third call shows 120.
    /// </summary>
    public void Achieve()
    {
        totalCashinfreeMode += 40;

        congratsText.Play();
        cashText.text = totalCashinfreeMode.ToString("#,#");

        PlayerPrefs.SetInt("Hard_Drive_Total_Cash", (PlayerPrefs.GetInt("Hard_Drive_Total_Cash") + 40));
    }
}
