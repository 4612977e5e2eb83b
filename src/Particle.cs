/*
 * Switches the capsule collider on for 1.2 seconds and off for 3.8 seconds, a 5-second cycle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Particle : MonoBehaviour {
    private CapsuleCollider Collider;
    
	// Use this for initialization
	void Start () {
        Collider = GetComponent<CapsuleCollider>();
        // Started by name so that OnDisable can stop it by name. Start runs only once, so
        // re-enabling this object does not restart the cycle.
        StartCoroutine("EnableCollider");
    }

    IEnumerator EnableCollider()
    {
        while (true)
        {
            Collider.enabled = true;
            yield return new WaitForSeconds(1.2f);
            Collider.enabled = false;
            yield return new WaitForSeconds(3.8f);
        }
        
    }

    private void OnDisable()
    {
        StopCoroutine("EnableCollider");
    }
}
