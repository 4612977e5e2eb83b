/*
 * Copies a named scene object's position and rotation onto this object. Call FindFinishPoint
 * before MapPool.
 */
using UnityEngine;

public class MapPooling : MonoBehaviour {

    public Transform finishPoint;
    public string path;

    public void FindFinishPoint()
    {
        finishPoint = GameObject.Find(path).transform;
    }

    public void MapPool()
    {
        transform.parent = finishPoint;
        transform.localPosition = Vector3.zero;
        transform.localEulerAngles = Vector3.zero;
        // Detached again, it keeps that world pose.
        transform.parent = null;
    }

}
