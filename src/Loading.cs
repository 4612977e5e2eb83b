/*
 * Shows a looping loading label and turns the stored Level into the MapLevel and TargetTime values
 * that the play scene reads. Start writes both keys to PlayerPrefs first, then starts the label
 * animation, then waits three seconds before it loads the Playarea scene asynchronously. Because
 * of this order, both keys are set before that scene starts. Both lookups read the same Level key
 * and cover levels 1 to 45.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour {
    public Text loadingText;
    /// <summary>
    /// Delay, in seconds, between the PlayerPrefs writes and the start of loading the Playarea
    /// scene.
    /// </summary>
    private float timeToLoadScene = 3.0f;

    // Use this for initialization
    private IEnumerator Start () {
        // Must run before the scene load is requested, because the next scene reads these keys.
        SetLevel();
        SetTargetTime();
        StartCoroutine(LoadingTextAnim());
        yield return new WaitForSeconds(timeToLoadScene);
        // Runs once, after the wait. The label animation keeps cycling until this object is
        // destroyed by the scene change.
        SceneManager.LoadSceneAsync("Playarea");
    }
    /// <summary>
    /// StartCoroutine runs this body at once up to the first yield. The cleared text is overwritten
    /// in the same frame, so the label shows "LOADING.", then "LOADING..", then "LOADING...", each
    /// for 0.5 seconds, and then repeats.
    /// </summary>
    IEnumerator LoadingTextAnim()
    {
        loadingText.text = loadingText.text = "LOADING";
        for(int i=0; i < 3; i++)
        {
            loadingText.text += ".";
            yield return new WaitForSeconds(0.5f);
        }
        loadingText.text = string.Empty;
        // A fresh copy of this coroutine starts each 1.5-second cycle while the finished one ends.
        // At any time only one copy is running.
        StartCoroutine(LoadingTextAnim());
    }

    /// <summary>
    /// Maps the Level number to a MapLevel number through a fixed table. The two numbers are mostly
    /// different: level 1 stores 2, and level 6 stores 11.
    /// </summary>
    void SetLevel()
    {
        // GetInt returns 0 for a missing key. Neither 0 nor any value above 45 matches a branch,
        // so MapLevel keeps whatever value it already had.
        int level = PlayerPrefs.GetInt("Level");

        if (level == 1)
        {
            PlayerPrefs.SetInt("MapLevel", 2);
        }
        else if (level == 2)
        {
            PlayerPrefs.SetInt("MapLevel", 4);
        }
        else if (level == 3)
        {
            PlayerPrefs.SetInt("MapLevel", 1);
        }
        else if (level == 4)
        {
            PlayerPrefs.SetInt("MapLevel", 3);
        }
        else if (level == 5)
        {
            PlayerPrefs.SetInt("MapLevel", 6);
        }
        else if (level == 6)
        {
            PlayerPrefs.SetInt("MapLevel", 11);
        }
        else if (level == 7)
        {
            PlayerPrefs.SetInt("MapLevel", 5);
        }
        else if (level == 8)
        {
            PlayerPrefs.SetInt("MapLevel", 7);
        }
        else if (level == 9)
        {
            PlayerPrefs.SetInt("MapLevel", 10);
        }
        else if (level == 10)
        {
            PlayerPrefs.SetInt("MapLevel", 8);
        }
        else if (level == 11)
        {
            PlayerPrefs.SetInt("MapLevel", 12);
        }
        else if (level == 12)
        {
            PlayerPrefs.SetInt("MapLevel", 9);
        }
        else if (level == 13)
        {
            // Level 13 and levels 41 to 45 store their own number unchanged. In the middle of the
            // table the stored numbers jump, for example level 14 stores 31.
            PlayerPrefs.SetInt("MapLevel", 13);
        }
        else if (level == 14)
        {
            PlayerPrefs.SetInt("MapLevel", 31);
        }
        else if (level == 15)
        {
            PlayerPrefs.SetInt("MapLevel", 32);
        }
        else if (level == 16)
        {
            PlayerPrefs.SetInt("MapLevel", 14);
        }
        else if (level == 17)
        {
            PlayerPrefs.SetInt("MapLevel", 15);
        }
        else if (level == 18)
        {
            PlayerPrefs.SetInt("MapLevel", 17);
        }
        else if (level == 19)
        {
            PlayerPrefs.SetInt("MapLevel", 33);
        }
        else if (level == 20)
        {
            PlayerPrefs.SetInt("MapLevel", 34);
        }
        else if (level == 21)
        {
            PlayerPrefs.SetInt("MapLevel", 16);
        }
        else if (level == 22)
        {
            PlayerPrefs.SetInt("MapLevel", 18);
        }
        else if (level == 23)
        {
            PlayerPrefs.SetInt("MapLevel", 19);
        }
        else if (level == 24)
        {
            PlayerPrefs.SetInt("MapLevel", 20);
        }
        else if (level == 25)
        {
            PlayerPrefs.SetInt("MapLevel", 36);
        }
        else if (level == 26)
        {
            PlayerPrefs.SetInt("MapLevel", 37);
        }
        else if (level == 27)
        {
            PlayerPrefs.SetInt("MapLevel", 30);
        }
        else if (level == 28)
        {
            PlayerPrefs.SetInt("MapLevel", 40);
        }
        else if (level == 29)
        {
            PlayerPrefs.SetInt("MapLevel", 21);
        }
        else if (level == 30)
        {
            PlayerPrefs.SetInt("MapLevel", 22);
        }
        else if (level == 31)
        {
            PlayerPrefs.SetInt("MapLevel", 24);
        }
        else if (level == 32)
        {
            PlayerPrefs.SetInt("MapLevel", 23);
        }
        else if (level == 33)
        {
            PlayerPrefs.SetInt("MapLevel", 26);
        }
        else if (level == 34)
        {
            PlayerPrefs.SetInt("MapLevel", 25);
        }
        else if (level == 35)
        {
            PlayerPrefs.SetInt("MapLevel", 27);
        }
        else if (level == 36)
        {
            PlayerPrefs.SetInt("MapLevel", 28);
        }
        else if (level == 37)
        {
            PlayerPrefs.SetInt("MapLevel", 29);
        }
        else if (level == 38)
        {
            PlayerPrefs.SetInt("MapLevel", 35);
        }
        else if (level == 39)
        {
            PlayerPrefs.SetInt("MapLevel", 38);
        }
        else if (level == 40)
        {
            PlayerPrefs.SetInt("MapLevel", 39);
        }
        else if (level == 41)
        {
            PlayerPrefs.SetInt("MapLevel", 41);
        }
        else if (level == 42)
        {
            PlayerPrefs.SetInt("MapLevel", 42);
        }
        else if (level == 43)
        {
            PlayerPrefs.SetInt("MapLevel", 43);
        }
        else if (level == 44)
        {
            PlayerPrefs.SetInt("MapLevel", 44);
        }
        else if (level == 45)
        {
            PlayerPrefs.SetInt("MapLevel", 45);
        }
    }

    /// <summary>
    /// Stores a TargetTime for the level, read from a second fixed table that uses the same 1 to 45
    /// range as SetLevel. Level 3, for example, stores 230.
    /// </summary>
    void SetTargetTime()
    {
        // As in SetLevel, a missing Level or one outside 1 to 45 writes nothing, and any earlier
        // TargetTime stays in place.
        int level = PlayerPrefs.GetInt("Level");

        if (level == 1)
        {
            PlayerPrefs.SetInt("TargetTime", 120);
        }
        else if (level == 2)
        {
            PlayerPrefs.SetInt("TargetTime", 110);
        }
        else if (level == 3)
        {
            PlayerPrefs.SetInt("TargetTime", 230);
        }
        else if (level == 4)
        {
            PlayerPrefs.SetInt("TargetTime", 250);
        }
        else if (level == 5)
        {
            PlayerPrefs.SetInt("TargetTime", 220);
        }
        else if (level == 6)
        {
            PlayerPrefs.SetInt("TargetTime", 190);
        }
        else if (level == 7)
        {
            // Levels 7 and 8 share the same value. Different levels may map to equal times.
            PlayerPrefs.SetInt("TargetTime", 155);
        }
        else if (level == 8)
        {
            PlayerPrefs.SetInt("TargetTime", 155);
        }
        else if (level == 9)
        {
            PlayerPrefs.SetInt("TargetTime", 190);
        }
        else if (level == 10)
        {
            PlayerPrefs.SetInt("TargetTime", 100);
        }
        else if (level == 11)
        {
            PlayerPrefs.SetInt("TargetTime", 125);
        }
        else if (level == 12)
        {
            PlayerPrefs.SetInt("TargetTime", 240);
        }
        else if (level == 13)
        {
            PlayerPrefs.SetInt("TargetTime", 160);
        }
        else if (level == 14)
        {
            PlayerPrefs.SetInt("TargetTime", 220);
        }
        else if (level == 15)
        {
            PlayerPrefs.SetInt("TargetTime", 160);
        }
        else if (level == 16)
        {
            PlayerPrefs.SetInt("TargetTime", 130);
        }
        else if (level == 17)
        {
            PlayerPrefs.SetInt("TargetTime", 120);
        }
        else if (level == 18)
        {
            PlayerPrefs.SetInt("TargetTime", 230);
        }
        else if (level == 19)
        {
            PlayerPrefs.SetInt("TargetTime", 160);
        }
        else if (level == 20)
        {
            PlayerPrefs.SetInt("TargetTime", 235);
        }
        else if (level == 21)
        {
            PlayerPrefs.SetInt("TargetTime", 205);
        }
        else if (level == 22)
        {
            PlayerPrefs.SetInt("TargetTime", 200);
        }
        else if (level == 23)
        {
            PlayerPrefs.SetInt("TargetTime", 120);
        }
        else if (level == 24)
        {
            PlayerPrefs.SetInt("TargetTime", 210);
        }
        else if (level == 25)
        {
            PlayerPrefs.SetInt("TargetTime", 185);
        }
        else if (level == 26)
        {
            PlayerPrefs.SetInt("TargetTime", 250);
        }
        else if (level == 27)
        {
            PlayerPrefs.SetInt("TargetTime", 140);
        }
        else if (level == 28)
        {
            PlayerPrefs.SetInt("TargetTime", 120);
        }
        else if (level == 29)
        {
            PlayerPrefs.SetInt("TargetTime", 215);
        }
        else if (level == 30)
        {
            PlayerPrefs.SetInt("TargetTime", 245);
        }
        else if (level == 31)
        {
            PlayerPrefs.SetInt("TargetTime", 160);
        }
        else if (level == 32)
        {
            PlayerPrefs.SetInt("TargetTime", 175);
        }
        else if (level == 33)
        {
            PlayerPrefs.SetInt("TargetTime", 180);
        }
        else if (level == 34)
        {
            PlayerPrefs.SetInt("TargetTime", 130);
        }
        else if (level == 35)
        {
            PlayerPrefs.SetInt("TargetTime", 120);
        }
        else if (level == 36)
        {
            PlayerPrefs.SetInt("TargetTime", 100);
        }
        else if (level == 37)
        {
            PlayerPrefs.SetInt("TargetTime", 155);
        }
        else if (level == 38)
        {
            PlayerPrefs.SetInt("TargetTime", 144);
        }
        else if (level == 39)
        {
            PlayerPrefs.SetInt("TargetTime", 225);
        }
        else if (level == 40)
        {
            PlayerPrefs.SetInt("TargetTime", 175);
        }
        else if (level == 41)
        {
            PlayerPrefs.SetInt("TargetTime", 200);
        }
        else if (level == 42)
        {
            PlayerPrefs.SetInt("TargetTime", 180);
        }
        else if (level == 43)
        {
            PlayerPrefs.SetInt("TargetTime", 100);
        }
        else if (level == 44)
        {
            PlayerPrefs.SetInt("TargetTime", 170);
        }
        else if (level == 45)
        {
            PlayerPrefs.SetInt("TargetTime", 180);
        }
    }
}
