/*
 * Moves a bullet in a straight line and removes it after about 2 seconds. On a trigger hit it
 * climbs from a "body" collider to its tagged owner. Unless that owner shares motherTag, the
 * bullet subtracts dmg from the ship, ally, enemy or base hp and destroys itself.
 */
using UnityEngine;

public class bulletScript : MonoBehaviour {
    public Vector3 vel = Vector3.zero;
    float TTL=2;
    public int model;
    public float dmg;
    public Transform[] prefabs;
    public string motherTag;

	// Use this for initialization
	void Start () {
        
	}

    //turn on cude
    void setAll(int id)
    {
    prefabs [id].gameObject.SetActive (true);
    //turn off another cubes
    for (int n=0; n<prefabs.Length; n++) {
          
      if (id!=n){
      prefabs[n].gameObject.SetActive(false);
		      }
	          }
		
    }
    //method to change cude
    public void changeModel(int newModel){

    setAll (newModel);
    model = newModel;
	}



	//update
	void Update () {
        transform.position += vel * Time.deltaTime;
        // TTL is checked before it is lowered, so the bullet lives until the first frame after TTL
        // goes negative.
        if (TTL < 0)
        {
            Destroy(gameObject);

        }
        TTL -= Time.deltaTime;
        

	}
    void OnTriggerEnter(Collider other)
    {
        string hitTag = other.tag;
        Transform hitted = other.transform;
        
        // work with child colliders.
        if (hitTag == "body")
        {
            hitTag = hitted.parent.tag;
            hitted = hitted.parent;
        }
        if (hitTag == "body")
        {
            hitTag = hitted.parent.tag;
            hitted = hitted.parent;
        }
        
        print(hitTag);
        //take dmg if everything ok
        

        if (hitTag != motherTag)
        {
 	      if (hitTag == "ship")
            {
                // Destroy takes effect at the end of the frame, so the damage line after it still
                // runs.
                Destroy(gameObject);
                hitted.GetComponent<ShipScript>().hp -= dmg;

            }
	      if (hitTag == "enemy")
            {
                Destroy(gameObject);
                hitted.GetComponent<EnemyScript>().hp -= dmg;

            }
        if (hitTag == "shipNPC")
            {
                Destroy(gameObject);
                hitted.GetComponent<EnemyScript>().hp -= dmg;
            }
        if (hitTag == "base")
            {
                Destroy(gameObject);
                hitted.GetComponent<BaseScript>().hp -= dmg;

            }
        
        }
    }
}
