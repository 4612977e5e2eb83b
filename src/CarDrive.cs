/*
 * Keeps the car's respawn pose up to date and passes the triggers it drives through to the shared
 * PlayArea instance. Start takes the spawn pose as the first save point. Each Waypoint trigger
 * replaces that pose, and ResumeGame later puts the car back there. Other tags report a crash or a
 * win, or move the pooled endless map pieces on. Every trigger is ignored once PlayArea reports
 * GameOver. In endless mode a crossed waypoint stays hidden until a different one is crossed; one
 * second after that it is shown again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class CarDrive : MonoBehaviour
{
    /// <summary>
    /// Position ResumeGame moves the car back to. It starts at the spawn point and is replaced at
    /// each waypoint, raised by 0.5 units.
    /// </summary>
    public Vector3 SavePoint;
    /// <summary>
    /// Only the yaw of the respawn pose is kept. Pitch and roll are rebuilt as zero in ResumeGame.
    /// </summary>
    public float RotateValue;
    private WheelCollider FrontLeftWheel;
    private WheelCollider FrontRightWheel;
    private WheelCollider RearLeftWheel;
    private WheelCollider RearRightWheel;
    private WheelHit FrontLeftWheelHit;
    private WheelHit FrontRightWheelHit;
    private WheelHit RearLeftWheelHit;
    private WheelHit RearRightWheelHit;
    private RCC_CarControllerV3 RCCV3;

    private bool Hited = true;

    /// <summary>
    /// Holds the last waypoint crossed in endless mode, so it can be shown again once a different
    /// one is crossed.
    /// </summary>
    public GameObject oldCheckpoint;
    // Start is called before the first frame update
    void Start()
    {
        RCCV3 = GetComponent<RCC_CarControllerV3>();
        SavePoint = transform.position;
        RotateValue = transform.localEulerAngles.y;
        FrontLeftWheel = RCCV3.FrontLeftWheelCollider.wheelCollider;
        FrontRightWheel = RCCV3.FrontRightWheelCollider.wheelCollider;
        RearLeftWheel = RCCV3.RearLeftWheelCollider.wheelCollider;
        RearRightWheel = RCCV3.RearRightWheelCollider.wheelCollider;
    }

    private void OnTriggerEnter(Collider other)
    {
        // After GameOver, none of the tagged triggers below has any effect.
        if (!PlayArea.instance.GameOver)
        {
            if (other.CompareTag("Waypoint"))
            {
                // The waypoint is hidden so that driving through it again cannot fire it a second
                // time.
                other.gameObject.SetActive(false);
                SavePoint = other.transform.position;
                // PlayerPrefs.GetInt returns 0 when the key is missing, so an unset Mode takes
                // this branch, which reads the local yaw. The other branch reads the world yaw.
                if (PlayerPrefs.GetInt("Mode") == 0)//Level Map
                {
                    RotateValue = other.transform.localEulerAngles.y;
                }
                else
                {//Endless Map
                    PlayArea.instance.Achieve();
                    RotateValue = other.transform.eulerAngles.y;

                    if (oldCheckpoint == null)
                    {
                        oldCheckpoint = other.gameObject;
                    }
                    else if (!other.gameObject.Equals(oldCheckpoint))
                    {
                        // Only the previous checkpoint is restored, so the one just crossed stays
                        // hidden. Started without its name, so that one restore's StopCoroutine
                        // by name does not end another that is still waiting.
                        StartCoroutine(activeCheckpoint(oldCheckpoint));
                        oldCheckpoint = other.gameObject;

                    }
                }

                SavePoint.y += 0.5f;
                PlayArea.instance.SavePoint.Play();
                BGSound.Instance.CheckPoint.Play();
            }
            else if (other.CompareTag("Crashed"))
            {
                PlayArea.instance.GameCrashed();
            }
            else if (other.CompareTag("Particle"))
            {
                // The crashed counter is reset before the crash is reported, so a Particle hit
                // takes a different route through GameCrashed than a Crashed hit.
                PlayArea.instance.crashed = 0;
                PlayArea.instance.GameCrashed();
            }
            else if (other.CompareTag("FinishPoint"))
            {
                PlayArea.instance.Parent = other.transform.parent;
                PlayArea.instance.GameWin();
            }
            else if (other.CompareTag("PoolForward"))
            {
                // Vector3.Angle returns 0 to 180 degrees, so this check passes only when the car
                // faces within 15 degrees of the trigger's forward axis.
                int Angle = (int)Vector3.Angle(transform.forward, other.transform.forward);
                if (!other.transform.parent.transform.name.Equals(PlayArea.instance.MapPoolName) && (Angle >= -15 && Angle <= 15))
                {
                    PlayArea.instance.EndlessMaps[PlayArea.instance.MapPoolNo].GetComponent<MapPooling>().MapPool();

                    // Steps through the pool in a cycle. With 3 EndlessMaps and MapPoolNo at 2,
                    // the number becomes 3 and wraps to 0 with name "0". A trigger whose parent
                    // already carries the current name is then skipped.
                    PlayArea.instance.MapPoolNo++;
                    
                    PlayArea.instance.MapPoolName = PlayArea.instance.MapPoolNo.ToString();
                    if (PlayArea.instance.MapPoolNo >= PlayArea.instance.EndlessMaps.Count)
                    {
                        PlayArea.instance.MapPoolNo = 0;
                        PlayArea.instance.MapPoolName = "0";
                    }
                }
                
            }
        }
    }

    /// <summary>
    /// Only the position, the yaw and the linear velocity are reset. Angular velocity keeps
    /// whatever it had.
    /// </summary>
    public void ResumeGame()
    {
        transform.position = SavePoint;
        transform.rotation = Quaternion.Euler(0, RotateValue, 0);
        transform.GetComponent<Rigidbody>().velocity = Vector3.zero;
    }

   /// <summary>
   /// The waypoint stays hidden for one second after a newer one is crossed, then it is shown
   /// again.
   /// </summary>
   private IEnumerator activeCheckpoint(GameObject temp) {
        yield return new WaitForSeconds(1f);
        temp.SetActive(true);
        StopCoroutine("activeCheckpoint");
    }
}
