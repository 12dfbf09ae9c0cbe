/*
 * Each frame, turns the object by speed times Time.deltaTime, so the rate doesn't depend on frame
 * rate. It turns around turnAxis, or around its own forward axis when useOwnAxis is set.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
    public float speed = 20.0f;
    public Vector3 turnAxis = new Vector3(0, 0, 1);

    public bool useOwnAxis;

    void Start()
    {
    }

    void Update()
    {
        if (!useOwnAxis)
        {
            transform.RotateAround(turnAxis, speed * Time.deltaTime);
        }
        else
        {
            transform.RotateAround(transform.forward, speed * Time.deltaTime);
        }
    }
}
