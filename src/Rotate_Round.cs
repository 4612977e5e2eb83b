/*
 * Turns each object about local Z at Value degrees per second. When the object named by the shared
 * counter enters a "Round" trigger, every instance pauses for three seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Rotate_Round : MonoBehaviour
{
    public float Value = -30;
    /// <summary>
    /// Static, so the pause flag and the expected name, which cycles 2, 3, 4, 1, 2, are shared by
    /// all instances.
    /// </summary>
    static bool Rotate = true;
    static int colliderName = 2;

    void Update()
    {
        if (Rotate)
        {
            transform.Rotate(0, 0, Value * Time.deltaTime);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Round"))
        {
            string name = "" + colliderName;

            if (transform.name.Equals(name))
            {
                colliderName++;
                if (colliderName > 4) {
                    colliderName = 1;    
                }
                Rotate = false;
                Invoke("StartRound", 3f);
            }
        }
    }

    void StartRound()
    {
        Rotate = true;
    }
}
