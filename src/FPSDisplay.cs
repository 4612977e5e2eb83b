/*
 * While the play area flag is set, keeps a smoothed frame rate and logs it as an analytics event
 * about every ten seconds.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
    float deltaTime = 0.0f;
    float fps;

    float counter;

    void Update()
    {
		if (GoogleMobileAdsDemoScript.PlayAreaScreen)
		{
			// Each frame moves the average 10% toward the latest unscaled frame time.
			deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
			fps = 1.0f / deltaTime;

			counter += Time.deltaTime;

			if (counter > 10)
			{
				counter = 0;

				GoogleMobileAdsDemoScript.Instance.LogEvent ("Device", "FPS : " + (int)fps, "Every 10 Second", 1);
			}

		}
    }
}
