/*
 * Follows the target at a fixed offset each frame; with autoOffset, the offset is the starting
 * separation.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour {
    
    public Transform target;
    public Vector3 offset;
    public bool autoOffset;

    void Start()
    {
        if(autoOffset)
        {
            offset = transform.position - target.position;
        }
    }

    void Update()
    {
        transform.position = target.position + offset;
    }



    
}
