/*
 * Spins its object about its local Y axis at 310 degrees per second.
 */
using UnityEngine;

public class DervishSpin : MonoBehaviour
{
    public DervishSpin()
    {
    }

    void Update()
    {
        transform.Rotate(0.0f, 310.0f * Time.deltaTime, 0.0f);
    }
}
