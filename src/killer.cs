/*
 * Marks an area ships must stay in. A "ship" or "shipNPC" leaving it gets die set, which for
 * EnemyScript drains hp, and entering clears it. An "enemy" entering has die cleared, but leaving
 * sets nothing.
 */
using UnityEngine;

public class killer : MonoBehaviour {
	
	void Start () {
		
	}
	
	void Update () {
		
	}

	void OnTriggerEnter(Collider other)
	{
		switch(other.transform.tag)
		{	
			
			case "ship":
				other.transform.GetComponent<ShipScript>().die = false;
				break;
			case "shipNPC":
				other.transform.GetComponent<EnemyScript>().die = false;
				break;
			case "enemy":
				other.transform.GetComponent<EnemyScript>().die = false;
				break;
		}
	}
	void OnTriggerExit(Collider other)
	{
		switch(other.transform.tag)
		{	
			
			case "ship":
				other.transform.GetComponent<ShipScript>().die = true;
				break;
			case "shipNPC":
				other.transform.GetComponent<EnemyScript>().die = true;
				break;
		}
	}

}
