/*
 * On Start, turns the object by random whole-degree angles from 0 to 359 about its up, forward and
 * right axes.
 */
using UnityEngine;

public class RandomAngle : MonoBehaviour
{
	void Start ()
    {
        transform.Rotate(transform.up, Random.Range(0, 360));
             transform.Rotate(transform.forward, Random.Range(0, 360));
             transform.Rotate(transform.right, Random.Range(0, 360));
	}
	
	void Update ()
    {
	}
}
