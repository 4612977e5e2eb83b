/*
 * Turns the object about its local Z axis at 25 degrees per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class Rotate_Fan : MonoBehaviour
{
    void Update()
    {
        transform.Rotate(0, 0, 25 * Time.deltaTime);
    }
}
