/*
 * While the RCC_UIController on the same object is pressed, it squashes the Y scale from 1.5
 * toward 1.2 at sensitivity per second. On release it grows back at gravity per second, and X and
 * Z stay at 1.5.
 */
using UnityEngine;

public class ScaleRawimage : MonoBehaviour
{
    public float input;

    float scaleY;
    public float sensitivity = 5;
    public float gravity = 2;

    RCC_UIController UI;

    void Start()
    {
        input = 0.5f;
        scaleY = 1;

        UI = GetComponent<RCC_UIController>();
    }

    void Update()
    {
        if (UI.pressing == true)
        {
            // Each step stops at the bound before the scale is set; for example 0.25 − 0.1 becomes
            // 0.2.
            if (input > 0.2f)
            {
                input = Mathf.Max(input - Time.deltaTime * sensitivity, 0.2f);
                transform.localScale = new Vector3(1.5f, scaleY + input, 1.5f);
            }
        }
        else
        {
            // Growth stops once input reaches 0.49, so a value between 0.49 and 0.5 is kept and
            // the scale is not rewritten.
            if (input < 0.49f)
            {
                input = Mathf.Min(input + Time.deltaTime * gravity, 0.5f);
                transform.localScale = new Vector3(1.5f, scaleY + input, 1.5f);
            }
        }

        // Keeps input within 0.2 to 0.5 even when the public field is set from outside.
        if (input < 0.2f)
        {
            input = 0.2f;
        }

        if (input > 0.5f)
        {
            input = 0.5f;
        }
    }
}
