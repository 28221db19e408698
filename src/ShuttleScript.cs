using UnityEngine;

/// <summary>
/// Moves at constant velocity; the receiving base destroys it on contact.
/// </summary>
public class ShuttleScript : MonoBehaviour {
    public Vector3 vel=Vector3.zero;
    public Transform mother;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        transform.position += vel * Time.deltaTime;
	}
}
