/*
 * Runs an asteroid base that, while captured, earns resources and launches a shuttle toward the
 * main base whenever it holds a full load and its cooldown is over. Shuttles from other bases are
 * absorbed for 5 resources. At zero hp the base turns uncaptured and hides its model until
 * capture() restores it.
 */
using UnityEngine;

public class BaseScript : MonoBehaviour {

    public float resources=25;
    public int RPS=10;
    public Transform MainBase;
    public int ShuttleCapacity = 5;
    public Transform[] OutBases;
    BaseScript[] OutBasesScripts;
    public int captured;
    public Transform ShuttlePrefab;
    public float defCD = 2.5f;
    public float coolDown;
    public float hp = 30;
    Transform mainBase;
    public Transform basemodel;
    
    void Start()
    {
        mainBase = GameObject.FindGameObjectsWithTag("mainBase")[0].transform;
        if(OutBases.Length==0)
            {
                OutBasesScripts = new BaseScript[OutBases.Length];

                for (int i=0;i<OutBases.Length;i++)
                {
                    OutBasesScripts[i] = OutBases[i].GetComponent<BaseScript>();
                }
            }
       
    }

    void Update()
    {
        if(captured==1)
        {
            // With the defaults, 10 per second against a 2.5 s cooldown adds 25 per launch while
            // each launch removes only 5, so the stock keeps growing.
            resources += (Time.deltaTime * RPS);
        }
        if(resources>=ShuttleCapacity && captured==1)
        {
            send();
        }
        // Cooldown keeps falling even while uncaptured, so a newly captured base can launch at
        // once.
        coolDown -= Time.deltaTime;
        if(hp<=0)
        {
            transform.tag = "baseUncaptured";
            captured = 0;
        	basemodel.gameObject.SetActive(false);
        }
        
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.tag=="shuttle" && transform.GetInstanceID()!=other.GetComponent<ShuttleScript>().mother.GetInstanceID())
        {
            Destroy(other.gameObject);
            resources += 5;
        }
    }
    public void capture()
    {
        tag = "base";
        basemodel.gameObject.SetActive(true);
        captured = 1;
        // Without this reset, a base captured at hp 0 or less would be uncaptured again on the
        // next frame.
        hp = 10;

    }

    void send()
    {
        if (coolDown <= 0)
        {
            Component shuttle = Instantiate(ShuttlePrefab, transform.position + new Vector3(0, -2, 0), Quaternion.LookRotation(mainBase.position - transform.position));
            shuttle.GetComponent<ShuttleScript>().vel = (mainBase.position - new Vector3(0, -2, 0) - transform.position).normalized*10;
            shuttle.GetComponent<ShuttleScript>().mother = transform;
            resources -= ShuttleCapacity;
            coolDown = defCD;
        }
    }
	
}
