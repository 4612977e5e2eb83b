// Stand-ins for the outside assets that the scripts import: DOTween (DG.Tweening, imported, never
// called), the RCC car controller and camera, and the SWS spline mover.
using UnityEngine;

namespace DG.Tweening
{
    public class DOTween { }
}

namespace SWS
{
    // Moves on to the next of its waypoints every pointTime seconds; Pause holds it for a while.
    public class splineMove : MonoBehaviour
    {
        public int currentPoint;
        public int points = 8;
        public float pointTime = 1;
        float onPoint, held;

        public void Pause(float seconds) => held = seconds;

        void Update()
        {
            if (held > 0)
            {
                held -= Time.deltaTime;
                return;
            }
            onPoint += Time.deltaTime;
            if (onPoint < pointTime) return;
            onPoint = 0;
            currentPoint = (currentPoint + 1) % points;
        }
    }
}

public class RCC_Settings
{
    public static RCC_Settings Instance { get; } = new RCC_Settings();
}

public class RCC_WheelCollider : MonoBehaviour
{
    public WheelCollider wheelCollider;
}

public class RCC_CarControllerV3 : MonoBehaviour
{
    public RCC_WheelCollider FrontLeftWheelCollider, FrontRightWheelCollider, RearLeftWheelCollider, RearRightWheelCollider;
    public bool engineRunning = true;

    public void KillOrStartEngine() => engineRunning = !engineRunning;
}

public class RCC_UIController : MonoBehaviour
{
    public bool pressing;
}

public class RCC_MobileButtons : MonoBehaviour
{
    public static RCC_MobileButtons instance;
    public RCC_UIController gasButton, brakeButton;

    void Awake() => instance = this;
}

public class RCC_Camera : MonoBehaviour
{
    public enum CameraMode { TPS, FPS }

    public static RCC_Camera instance;
    public GameObject target;
    public CameraMode cameraMode;
    public float TPSDistance = 6, TPSRotationDamping = 0.7f, Angle;

    void Awake() => instance = this;

    public void SetPlayerCar(GameObject car)
    {
        target = car;
        SetPosition();
    }

    // Puts the camera TPSDistance behind the car, looking at it.
    public void SetPosition()
    {
        transform.position = target.transform.position - target.transform.forward * TPSDistance;
        transform.LookAt(target.transform.position);
    }

    public void ResetCamera() => SetPosition();
}
