/*
 * Holds the player's credits. send() moves 10 of them into battleRes for BattleScript when at
 * least 10 are held, and shuttles from other bases add 5 on arrival.
 */
using UnityEngine;

public class MainBaseScript : MonoBehaviour {

    public float resources = 100;
    public float battleRes;

	void Start () {
	
	}

    public void send()
    {
        if (resources >= 10)
        {
            battleRes += 10;
            resources -= 10;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "shuttle" && transform.GetInstanceID() != other.GetComponent<ShuttleScript>().mother.GetInstanceID())
        {
            Destroy(other.gameObject);
            resources += 5;
        }
    }

	void Update () {
	
	}
}
