/*
 * Spins the object every frame by X, Y and Z degrees per second about its local axes.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class Rotate : MonoBehaviour
{
    public float X;
    public float Y;
    public float Z;

	void Start() 
	{
	}

	void Update()
	{
        transform.Rotate(X * Time.deltaTime, Y * Time.deltaTime, Z * Time.deltaTime);
    }

}
