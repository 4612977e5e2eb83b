/*
 * Each time the object is enabled it jumps 0.1 units above old_Pos in local space, then eases back
 * toward old_Pos every frame.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;


public class Car_Body : MonoBehaviour
{
    public Vector3 new_Pos;
    public Vector3 old_Pos;

    float Speed = 10f;

    private void OnEnable()
    {
        new_Pos = old_Pos;
        new_Pos.y += 0.1f;
        transform.localPosition = new_Pos;
    }


    void Update()
    {
        transform.localPosition = Vector3.Slerp(transform.localPosition, old_Pos, Time.deltaTime * Speed);    
    }

}
