/*
 * Turns player input into actions paid from the main base's credits. Q sends credits to the battle
 * at once. E, Z, X and C arm a one-shot mode applied where the mouse ray hits: capturing a hovered
 * uncaptured base or spawning one of three ally models. Keys are read before the raycast, so a
 * mode can fire on the same frame it is armed.
 */
using UnityEngine;

public class SkillScript : MonoBehaviour {
    public Transform cursor;
    public MainBaseScript MBS;
    public Transform enemyPrefab;
    int mode;
	// Use this for initialization
	void Start () {
        MBS = GameObject.FindGameObjectWithTag("mainBase").GetComponent<MainBaseScript>();


	}

    void skillSpawnV1(Vector3 cursorPos)
    {
        // With the table as initialized this price is 15; the V2 and V3 spawns read rows 4 and 5,
        // which give 60 and 100.
        float credits=enemyPrefab.GetComponent<EnemyScript>().models[3,4];

        GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemy");

        if (MBS.resources >= credits && enemies!=null)
        {

            bool findedTarget = false;
            Transform curTarget = transform;
            float minDist = 99999;

            // cycle to find nearest ship
            foreach (GameObject ship in enemies)
            {
                // Distance is measured from the cursor hit point, so the ally gets the enemy
                // nearest to where the player clicked.
                float curDist = (cursorPos - ship.transform.position).magnitude;


                if (curDist < minDist)
                {

                    minDist = curDist;
                    curTarget = ship.transform;
                    findedTarget = true;
                }

            }


            MBS.resources -= credits;
            Vector3 spawnPoint = cursorPos;
            // The ally is spawned on the y = 0 plane that EnemyScript keeps every ship on.
            spawnPoint.y = 0;
            EnemyScript ally = Instantiate(enemyPrefab, spawnPoint, new Quaternion()).GetComponent<EnemyScript>();
            // changeModel is set right after Instantiate, before the ally's Start runs, so the
            // ally slides in from the ally side with model 3 stats.
            ally.changeModel(3);
            // With no enemy found the target stays null. After its slide the ally finds no enemy,
            // refunds the price and leaves, so the spawn costs nothing in the end.
            if (findedTarget)
            {
                ally.target = curTarget;
            }

        }
    }

    void skillSpawnV2(Vector3 cursorPos)
    {
        float credits=enemyPrefab.GetComponent<EnemyScript>().models[4,4];

        GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemy");

        if (MBS.resources >= credits && enemies!=null)
        {

            bool findedTarget = false;
            Transform curTarget = transform;
            float minDist = 99999;

            // cycle to find nearest ship
            foreach (GameObject ship in enemies)
            {
                float curDist = (cursorPos - ship.transform.position).magnitude;


                if (curDist < minDist)
                {

                    minDist = curDist;
                    curTarget = ship.transform;
                    findedTarget = true;
                }

            }


            MBS.resources -= credits;
            Vector3 spawnPoint = cursorPos;
            spawnPoint.y = 0;
            EnemyScript ally = Instantiate(enemyPrefab, spawnPoint, new Quaternion()).GetComponent<EnemyScript>();
            ally.changeModel(4);
            if (findedTarget)
            {
                ally.target = curTarget;
            }

        }
    }

    void skillSpawnV3(Vector3 cursorPos)
    {
        float credits=enemyPrefab.GetComponent<EnemyScript>().models[5,4];

        GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemy");

        if (MBS.resources >= credits && enemies!=null)
        {

            bool findedTarget = false;
            Transform curTarget = transform;
            float minDist = 99999;

            // cycle to find nearest ship
            foreach (GameObject ship in enemies)
            {
                float curDist = (cursorPos - ship.transform.position).magnitude;


                if (curDist < minDist)
                {

                    minDist = curDist;
                    curTarget = ship.transform;
                    findedTarget = true;
                }

            }


            MBS.resources -= credits;
            Vector3 spawnPoint = cursorPos;
            spawnPoint.y = 0;
            EnemyScript ally = Instantiate(enemyPrefab, spawnPoint, new Quaternion()).GetComponent<EnemyScript>();
            ally.changeModel(5);
            if (findedTarget)
            {
                ally.target = curTarget;
            }

        }
    }

    void skillCapture(Transform asteroid)
    {
        if (asteroid.tag == "baseUncaptured")
        {
            // The price is charged only when the capture happens; capture() also sets the base hp
            // to 10.
            float price = 50;
            if (MBS.resources >= price)
            {
                MBS.resources -= price;
                asteroid.GetComponent<BaseScript>().capture();
            }

        }
    }

    void skillSend()
    {
        // No raycast is needed here; send() does nothing below 10 credits.
        MBS.send();
        


    }

    void Update () {
        if (Input.GetKeyDown(KeyCode.Q))
        {
            skillSend();
        }
        if(Input.GetKeyDown(KeyCode.E))
        {
            mode = 1;
        }
        if (Input.GetKeyDown(KeyCode.Z))
        {
            mode = 2;
        }
        if (Input.GetKeyDown(KeyCode.X))
        {
            mode = 3;
        }
        if (Input.GetKeyDown(KeyCode.C))
        {
            mode = 4;
        }

        RaycastHit hit;
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 1000))
        {
            cursor.position = hit.point;
          
            // Capture needs the hovered collider itself to be tagged "baseUncaptured"; otherwise
            // the armed mode is spent with no effect.
            if (hit.collider.tag == "baseUncaptured" && mode == 1)
            {
                skillCapture(hit.collider.transform);
            }
            if (mode == 2)
            {
                skillSpawnV1(hit.point);
            }
            if (mode == 3)
            {
                skillSpawnV2(hit.point);
            }
            if (mode == 4)
            {
                skillSpawnV3(hit.point);
            }

            // Any hit clears the mode; when the ray hits nothing, the mode stays armed for a later
            // frame.
            mode = 0;
        }
	
	}
}
