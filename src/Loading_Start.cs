/*
 * Shows the same looping "LOADING" label as the level loader, waits two seconds, then loads the
 * Splash scene asynchronously.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Loading_Start : MonoBehaviour {
    public Text loadingText;
    private float timeToLoadScene = 2.0f;
	// Use this for initialization
	private IEnumerator Start () {
        StartCoroutine(LoadingTextAnim());
        yield return new WaitForSeconds(timeToLoadScene);
        SceneManager.LoadSceneAsync("Splash");
    }
    IEnumerator LoadingTextAnim()
    {
        loadingText.text = loadingText.text = "LOADING";
        for (int i = 0; i < 3; i++)
        {
            loadingText.text += ".";
            yield return new WaitForSeconds(0.5f);
        }
        loadingText.text = string.Empty;
        // Starting a fresh copy keeps the label cycling until the scene change destroys this
        // object.
        StartCoroutine(LoadingTextAnim());
    }
}
