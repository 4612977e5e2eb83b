using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Main menu: coins, car choice with unlock by video, free cash, mode, sound and the marketing
/// poster.
/// </summary>
public class Splash : MonoBehaviour
{
    public static Splash instance;

    public RawImage posterImage;
    public Animation bg;
    public Animation FreeCash;
    public Animation Congrats;
    public Text EarnText;
    public Text coinsText;
    public GameObject[] Cars;
    public GameObject carLock;
    public bool need;
    public int CurrentCar;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        NeedCoinsUpdate();
        CurrentCar = PlayerPrefs.GetInt("UserCar");
        ShowCar();

        // A stored value of 0 means sound is off, as PlayArea reads it.
        if (PlayerPrefs.GetInt("soundImage") != 0)
        {
            BGSound.Instance.bgPlay();
        }
    }

    public void NeedCoinsUpdate()
    {
        coinsText.text = PlayerPrefs.GetInt("Hard_Drive_Total_Cash").ToString("#,#");
    }

    public void ShowCar()
    {
        for (int i = 0; i < Cars.Length; i++)
        {
            Cars[i].SetActive(i == CurrentCar);
        }

        bool locked = PlayerPrefs.GetInt("Car_" + CurrentCar + "Lock") == 0;
        carLock.SetActive(locked);

        // PlayArea spawns Cars/Car_<UserCar>, so only an unlocked car is chosen.
        if (!locked)
        {
            PlayerPrefs.SetInt("UserCar", CurrentCar);
        }
    }

    public void NextCarClick()
    {
        ClickSound();
        CurrentCar = (CurrentCar + 1) % Cars.Length;
        ShowCar();
    }

    public void UnlockCarClick()
    {
        ClickSound();
        GoogleMobileAdsDemoScript.EarnCash = false;
        GoogleMobileAdsDemoScript.ResumeTime = false;
        GoogleMobileAdsDemoScript.Instance.Show_R();
    }

    public void FreeCashClick()
    {
        ClickSound();
        GoogleMobileAdsDemoScript.EarnCash = true;
        GoogleMobileAdsDemoScript.Instance.Show_R();
    }

    /// <summary>
    /// Mode 0 leaves the choice to the level buttons; any other mode starts the endless run.
    /// </summary>
    public void ModeClick(int mode)
    {
        ClickSound();
        PlayerPrefs.SetInt("Mode", mode);

        if (mode != 0)
        {
            SceneManager.LoadScene("Loading");
        }
    }

    public void SoundClick()
    {
        ClickSound();

        if (PlayerPrefs.GetInt("soundImage") == 0)
        {
            PlayerPrefs.SetInt("soundImage", 1);
            BGSound.Instance.bgPlay();
        }
        else
        {
            PlayerPrefs.SetInt("soundImage", 0);
            BGSound.Instance.bgStop();
        }
    }

    public void PosterClick()
    {
        ClickSound();
        Application.OpenURL(GoogleMobileAdsDemoScript.Instance.applinkURL);
    }

    public void ClickSound()
    {
        if (BGSound.Instance != null)
        {
            BGSound.Instance.BTEffect();
        }
    }
}
