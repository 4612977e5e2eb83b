/*
 * Plays a click through the BGSound on an object named forSound. It then stores LevelNo as Level
 * and loads the Loading scene, but only if Map_Unlock is at least LevelNo.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SelectLevel : MonoBehaviour
{
    public int LevelNo;

    public void Select() 
    {
        ClickSound();

        if (PlayerPrefs.GetInt("Map_Unlock") >= LevelNo)
        {
            PlayerPrefs.SetInt("Level", LevelNo);

            SceneManager.LoadScene("Loading");
        }
    }

    public void ClickSound()
    {
        GameObject gameObject = GameObject.Find("forSound");

        if (gameObject)
        {
            gameObject.GetComponent<BGSound>().BTEffect();
        }
    }
}
