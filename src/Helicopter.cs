using UnityEngine;
using SWS;

public class Helicopter : MonoBehaviour
{
    public splineMove sM;
    // Start is called before the first frame update
    void Start()
    {
        sM = GetComponent<splineMove>();
    }

    // Update is called once per frame
    void Update()
    {
        // Moving the index past 3 and 5 keeps the helicopter from pausing again every frame while
        // it sits at those points.
        if (sM.currentPoint == 3)
        {
            sM.currentPoint = sM.currentPoint+1;
            sM.Pause(5.0f);
        }
        else if (sM.currentPoint == 5)
        { 
            sM.currentPoint = sM.currentPoint + 1;
            sM.Pause(5.0f);
        }
    }
}
