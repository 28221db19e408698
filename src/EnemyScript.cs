/*
 * Drives one combat ship, used both for hostiles (models 0 to 2) and for player-spawned allies
 * (models 3 to 5, tagged "shipNPC"). A ship first slides 80 units along z into place, then each
 * frame flies toward its target, turning and firing once within 10 units. Hostiles prefer the
 * nearest ally or captured base. An ally with no enemy left repays its price and flies off.
 */
using UnityEngine;

public class EnemyScript : MonoBehaviour {

	public float hp=10;
	private float toAngle;
	private float angSpeedMult;
	private float speed;
	private float time;
	private float cooldown;
	public int model;
	public bool stop;
	private float maxSpeed;
	float dmg=1;
	float cd=0.8f;
	public Transform[] cubes;
	public Transform[] prefabs;
	// cools vars to hunt enemuirs, models v2
	public Transform target;
	public Transform bulletPrefab;
	/// <summary>
	/// Set by killer when the ship leaves its area; while it is true, hp drains 2 per second.
	/// </summary>
	public bool die;
	//values about animations and dimensions
	private bool goaway;
	private bool animspawn;
	private Vector3 startpos;
	/// <summary>
	/// There is one row per model: fire cooldown, damage, top speed, hp, and for rows 3 to 5 the
	/// price SkillScript charges, which is also the refund. Row 4 gives a shot every 1.2 s for 5
	/// damage, speed 5, 50 hp and price 60.
	/// </summary>
	public float[,] models= {{0.8f,2,7,10,15},{0.7f,5,5,50,60},{1.6f,10,2,100,100}
													,{0.8f,2,6,10,15},{1.2f,5,5,50,60},{1.6f,10,2,100,100}};

	float animtime=4;
	Vector3 spos;
	Quaternion srot;

	// to see models in Editor
	void setAll(int id)
	{
		prefabs [id].gameObject.SetActive (true);
		for (int n=0; n<prefabs.Length; n++) {
			
			if (id!=n){
				prefabs[n].gameObject.SetActive(false);
			}
		}
		
	}
	
	void Start () {

		goanim();
        startpos = transform.position;
        // model must be set before Start runs, as SkillScript does right after Instantiate.
        // Hostiles start 80 units up z and allies 80 units down z.
        if (model < 3)
        {
            transform.position = startpos + new Vector3(0f, 0f, (animtime * 20));
        }
        else
        {
            transform.position = startpos + new Vector3(0f, 0f, -(animtime * 20));
        }
        if (model == 0)
        {
            // Only model 0 loads its table row here; other models keep their field values until
            // changeModel is called.
            changeModel(0);
            // The first target is a captured base, or the player ship when no base exists.
            GameObject firstBase = GameObject.FindGameObjectWithTag("base");
            if (firstBase == null)
            {
                target  =  GameObject.FindGameObjectWithTag("ship").transform;
            }
            else
                target = firstBase.transform;
        }

	}


    public void stopIt()
    {
        stop = true;
        spos = transform.position;
        srot = transform.rotation;
    }
    void goanim()
    {
        animspawn = true;
        
    }

	//to change model
	public void changeModel(int newModel){
		model = newModel;
		cd = models[newModel,0];
		dmg = models[newModel,1];
		maxSpeed = models [newModel, 2];
		hp = models[newModel,3];
		setAll (newModel);
        // Models above 2 take the ally tag, so bullets and targeting treat them apart from
        // hostiles; cubes[0] marks a hostile and cubes[1] an ally.
        if (model > 2)
        {
            tag = "shipNPC";
        }
        if(model<3)
        {
        cubes[0].gameObject.SetActive(true);
        cubes[1].gameObject.SetActive(false);
        }
        else
        {
            cubes[1].gameObject.SetActive(true);
            cubes[0].gameObject.SetActive(false);
        }
	}


	//--------------------------------------------------------------------------------
	        //code to move meh!
	//--------------------------------------------------------------------------------

	private void goAngle () {
		
		// Eases the heading toward yaw toAngle; with angSpeedMult at 0 the ship does not turn.
		transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler (0,toAngle,0), Time.deltaTime*angSpeedMult*1.5f);   
        
		
	}
	private void goFoward(){
		
		Vector3 curAngle = transform.rotation.eulerAngles;
		transform.position += new Vector3(Mathf.Sin(curAngle [1]*Mathf.Deg2Rad),0,Mathf.Cos(curAngle[1]*Mathf.Deg2Rad))*speed * Time.deltaTime;
		
	}
	
	private float looper(float min, float n, float max){
		
		if (n>max) n %= max;
		
		if (n<min) n = (n-min)%max + min;
		return n;
		
	}
	//--------------------------------------------------------------------------------
	//code to target closest enemy 
	//--------------------------------------------------------------------------------

    void toEnemy()
    {
        // Leaves target unchanged when no "enemy" lies within 99999 units, so callers check target
        // themselves.
        bool findedTarget = false;
        Transform curTarget = transform;
        float minDist = 99999;

        // cycle to find nearest ship
        foreach (GameObject ship in GameObject.FindGameObjectsWithTag("enemy"))
        {
            float curDist = (transform.position - ship.transform.position).magnitude;


            if (curDist < minDist)
            {

                minDist = curDist;
                curTarget = ship.transform;
                findedTarget = true;
            }

        }
        if (findedTarget)
        {
            target = curTarget;
        }
    }

    /// <summary>
    /// Both loops share minDist, so the result is the single nearest ally ship or captured base;
    /// the player ship is not considered.
    /// </summary>
    void toNotEnemy()
    {
        bool findedTarget = false;
        Transform curTarget = transform;
        float minDist = 99999;

        // cycle to find nearest ship
        foreach (GameObject ship in GameObject.FindGameObjectsWithTag("shipNPC"))
        {
            float curDist = (transform.position - ship.transform.position).magnitude;


            if (curDist < minDist)
            {

                minDist = curDist;
                curTarget = ship.transform;
                findedTarget = true;
            }

        }

        // and base
        foreach (GameObject asteroidBase in GameObject.FindGameObjectsWithTag("base"))
        {
            float curDist = (transform.position - asteroidBase.transform.position).magnitude;


            if (curDist < minDist)
            {

                minDist = curDist;
                curTarget = asteroidBase.transform;
                findedTarget = true;
            }

        }
        if (findedTarget)
        {
            target = curTarget;
        }
    }
    void Update () {

        // ANIM
        if (animspawn)
        {
            // animtime goes 4 to 0 in about 0.57 s; offset is animtime*20, so 80 units to 0.
            // On leaving it goes back up to 4, so the ship flies 80 units out.
            animtime+=Time.deltaTime*(goaway ? 7 : -7);
            if (model < 3)
            {
                transform.position = startpos + new Vector3(0f,0f,(animtime*20));
            }
            else
            {
                transform.position = startpos + new Vector3(0f,0f,-(animtime*20));
            }
            if (goaway)
            {
                if (animtime >= 4)
                {
                    Destroy(gameObject);
                    animspawn = false;
                }
            }
            else
            if (animtime <= 0)
            {
                animspawn = false;
            } 

        } else
        

        {// to keep META horizontal

        // hp drain, targeting, firing and the hp check only run once the spawn slide has ended.
        if (die)
            {
                hp -= 2 * Time.deltaTime;
            }
            
          // Height is forced to 0 every frame, so all ships share one plane.
          transform.position = new Vector3(transform.position [0], 0,transform.position [2]);

        //basical controler to lock on target
        if (target!=null)
        {
            Vector3 targetDir = target.position - transform.position;

            // The step size is equal to speed times frame time.
            float step = 360 * Time.deltaTime;
            // RotateTowards takes radians, so at 60 fps the step is 6 radians, more than a half
            // turn; newDir then points at the target, and the smooth turn comes from goAngle.
            Vector3 newDir = Vector3.RotateTowards(transform.forward, targetDir, step, 0.0F);

            if ((target.position - transform.position).magnitude > 10)
            {
                toAngle = Quaternion.LookRotation(newDir).eulerAngles[1];
                // Speed rises 0.3 and then falls 0.15, a net gain of 0.15 per frame. With maxSpeed
                // 7 it settles at 6.85, because the cap applies before the drop.
                speed = Mathf.Min(speed + 0.3f, maxSpeed);
                angSpeedMult = 1f;
                goAngle();
                speed = Mathf.Max(speed - 0.15f, 0);
                angSpeedMult = 0;
                goFoward();
            }
            else
            {
                // Inside 10 units the ship stops advancing and only turns; models other than 0 and
                // 3 aim 90 degrees off the target.
                if (model == 0 || model == 3)
                {
                    toAngle = Quaternion.LookRotation(newDir).eulerAngles[1];
                }
                else
                {
                    toAngle = Quaternion.LookRotation(newDir).eulerAngles[1] + 90;
                }
                angSpeedMult = 1f;
                goAngle();
                speed = Mathf.Max(speed - 0.15f, 0);
                angSpeedMult = 0;
                atack();
            }
        }

        //meta
        time += Time.deltaTime;

        float k = 500;
        transform.position += new Vector3(Mathf.Sin(time*3)/k,Mathf.Sin(time/2)/k,Mathf.Cos(time)/k);

        //CD
        cooldown -= Time.deltaTime;

        if (model <= 2)
        {
            if (target != null)
            {
                // For hostiles this runs every frame, so whenever any ally or base exists, the
                // nearest one replaces the current target, even one set by radarScript.
                toNotEnemy();
            }
            // This catches a target whose tag has changed, such as a base that became
            // "baseUncaptured" when no other base or ally remains.
            if (target != null && target.tag != "ship" && target.tag != "shipNPC" && target.tag!="base")
            {
                    if (GameObject.FindGameObjectWithTag("base") != null)
                    {
                        target = GameObject.FindGameObjectWithTag("base").transform;
                    }
                    else
                target = GameObject.FindGameObjectWithTag("ship").transform;
            }
            if (target == null)
            {
                toNotEnemy();
            	// With no ally or base left, the player ship; throws if no "ship" exists.
            	if (target == null)
            	target = GameObject.FindGameObjectWithTag("ship").transform;
        }
        }
        else
        {
            if (target == null)
            {
                toEnemy();
                if (target == null)
                {
                    // Pays back the ally's column-4 price. goaway then keeps animspawn true, so
                    // this branch and the refund run only once.
                    GameObject.FindGameObjectWithTag("mainBase").GetComponent<MainBaseScript>().resources += models[model,4];
                    goaway = true;
                    goanim();
                }
            }
        }

		if (hp <= 0)
			Destroy (gameObject);

        }
        if (stop)
        {
            transform.position = spos;
            transform.rotation = srot;
        }
        }
	
	void atack()
	{
        // Fires only after the cooldown has gone negative, and never at a target tagged "ship".
        // Bullets fly at 12 units per second and ignore objects with the shooter's tag. Model 0,
        // for example, fires 2-damage shots every 0.8 s.
        if (cooldown < 0 && target.tag != "ship")
        {
            Component bullet = Instantiate(bulletPrefab, transform.position, Quaternion.LookRotation(target.position - transform.position));
            bulletScript sc = bullet.GetComponent<bulletScript>();
            sc.vel = (target.position - transform.position).normalized*12;
            sc.motherTag = tag;
            if (tag=="shipNPC")
            {
                sc.changeModel(1);
            }
            sc.dmg = dmg;
            cooldown = cd;
        }
	}
	

	
	
}
