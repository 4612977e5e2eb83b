/*
 * Flies the camera along an accelerating path toward a center point that wanders randomly every
 * frame.
 */
using UnityEngine;

public class MoveCamera : MonoBehaviour {
    public Vector3 Center;
    private Vector3 v = Vector3.zero;
    
    void Start () {

    }
	
	
	void Update () {
        v += 0.001f * (Center - transform.position).normalized;
        transform.position += v;
        transform.LookAt(transform.position + v);

        MoveCenter();
    }

    void MoveCenter() {
        // Shifts Center on the XZ plane by up to 5 units per frame.
        Vector2 t = 5f * Random.insideUnitCircle;
        Vector3 tt = new Vector3(t.x, 0, t.y);
        Center += tt;
    }
}
