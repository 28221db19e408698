/*
 * Acts as the range sensor for the EnemyScript on its parent, steering that ship's target as
 * objects enter and leave this trigger. It only replaces a target that is already set. It clears
 * the target when that object leaves, so the parent picks a new one on its next frame.
 */
using UnityEngine;

public class radarScript : MonoBehaviour {

    EnemyScript ES;
	void Start () {
	    // Needs an EnemyScript on the direct parent; every trigger callback reads it.
	    ES = transform.parent.GetComponent<EnemyScript>();
	}
	
	void Update () {
	
	}
    void OnTriggerEnter(Collider other)      
    {
        string hitTag = other.tag;
        Transform hitted = other.transform;

        // work with child colliders.
        if (hitTag == "body")
        {
            // Each check climbs one level, so a collider up to two levels below its tagged root
            // counts as that root.
            hitTag = other.transform.parent.tag;
            hitted = other.transform.parent;
        }
        if (hitTag == "body")
        {
            hitTag = hitted.parent.tag;
            hitted = hitted.parent;
        }
        //jast carefully research first range
            if (ES.model <= 2){
		if (ES.target!=null)
            {
                if (hitTag == "ship")
                {
                    if ((transform.position - ES.target.position).magnitude > (transform.position - hitted.position).magnitude)
                    {
                         ES.target = hitted;
                    }

                }
                if (hitTag == "enemy")
                {
                    ES.target = hitted;

                }
            }
            }


            else

                if (ES.target != null)
                    {
                    if (hitTag == "enemy")
                    {
                        if ((transform.position - ES.target.position).magnitude > (transform.position - hitted.position).magnitude)
                        {
                            ES.target = hitted;
                        }
                        

                    }
                    if (hitTag == "enemy")
                    {
                        ES.target = hitted;

                    }
                    }


       
    }
    void OnTriggerExit(Collider other)
    {
        string hitTag = other.tag;
        Transform hitted = other.transform;

        // work with child colliders.
        if (hitTag == "body")
        {
            hitTag = other.transform.parent.tag;
            hitted = other.transform.parent;
        }
        if (hitTag == "body")
        {
            hitTag = hitted.parent.tag;
            hitted = hitted.parent;
        }

        // The comparison uses instance ids after the same body climbing, so the target is cleared
        // even when it leaves through a child collider. Hostiles then refill from toNotEnemy or
        // fall back to a base or the player ship, and allies search for an enemy or leave.
        if (ES.target!=null && ES.target.GetInstanceID()==hitted.GetInstanceID())
        {
            ES.target = null;
        }

    }
}
