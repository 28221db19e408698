/*
 * Orbits this object around the world origin's vertical axis at speed degrees per second.
 */
using UnityEngine;

public class RotatingCamera : MonoBehaviour {

    public float speed = 1.0f;
    void Update()
    {
        transform.RotateAround(Vector3.zero,Vector3.up, speed * Time.deltaTime);
    }
}
