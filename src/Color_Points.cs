using UnityEngine;

public class Color_Points : MonoBehaviour {
    public Material mat;
    private float clr;
    private Color clr32;
	// Use this for initialization
	void Start () {
        clr32 = mat.GetColor("_Color");

    }
	
	// Update is called once per frame
	void FixedUpdate () {
        // Green sweeps 0 to 1 and back every 2 seconds, written to the shared material.
        clr = Mathf.PingPong(Time.time*1f, 1);
        clr32.g = clr;
        mat.SetColor("_Color", clr32);
        
    }
}
