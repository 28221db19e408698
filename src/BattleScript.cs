/*
 * Runs the shield tug-of-war that decides the game. Each frame, credits the player sends push the
 * enemy shield down and the allied shield up, while a steady enemy pressure pushes the other way.
 * It scales both shield models, ends the battle with a win or loss screen, and writes the status
 * label.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleScript : MonoBehaviour {

    public Transform allowShip;
    public Transform enemyShip;
    public Transform allowShield;
    public Transform enemyShield;
    
    public float allowShieldHP=100;
    public float enemyShieldHP=100;
    public float time=2;
    public bool run=true;
    public SpawnerScript spwn;
    public MainBaseScript mainBase;

    public float balance;
    public float enemyRes;

    public Text textlabel;
    public ShipScript ship;

    public Transform gameover;
    public Transform gamewin;

    public Transform p1;
    public Transform p2;

    // Use this for initialization
    void Start () {

    }

    private void win()
    {
        enemyShield.gameObject.SetActive(false);
        enemyShip.gameObject.SetActive(false);
        p1.gameObject.SetActive(false);
        p2.gameObject.SetActive(false);

        allowShield.gameObject.SetActive(false);
        gamewin.gameObject.SetActive(true);
        run = false;

    }
    private void lose()
    {
        // The end screen always shows, but the rest of the scene is hidden only when the loss came
        // from the shield while the ship was still alive.
        gameover.gameObject.SetActive(true);

        if (ship.hp > 0)
        {
            enemyShield.gameObject.SetActive(false);

            allowShield.gameObject.SetActive(false);
            allowShip.gameObject.SetActive(false);

            p1.gameObject.SetActive(false);
            p2.gameObject.SetActive(false);
        }


        print("lol you died");
        run = false;

    }


    // Update is called once per frame
    void Update () {
        if (run)
        {

            time += Time.deltaTime;
            // Both pools are zeroed after use, so balance holds only what arrived since the last
            // frame: the enemy pressure added last frame and any 10-credit sends.
            balance = mainBase.battleRes - enemyRes;

            mainBase.battleRes = 0;
            enemyRes = 0;

            enemyShieldHP -= balance;
            allowShieldHP += balance;

            // At the start time is 2, giving 2.02 per second; once time reaches 100 it is 3 per
            // second.
            enemyRes += (2+time/100)*Time.deltaTime;

            // Scale is shield hp over 100, capped at 1.3, so 100 hp draws at full size.
            allowShield.localScale = new Vector3((Mathf.Min(allowShieldHP, 130))/100,(Mathf.Min(allowShieldHP, 130))/100,1);
            enemyShield.localScale = new Vector3((Mathf.Min(enemyShieldHP, 130))/100,(Mathf.Min(enemyShieldHP, 130))/100,1);

            // lose() or win() clears run, so the battle ends once, with one end screen.
            if (allowShieldHP <= 0 || ship.hp<=0)
            {
                lose();
            }
            else if (enemyShieldHP <= 0)
            {
                win();
            }

            textlabel.text = "Credits: " + mainBase.resources + 
                "\nHitPoints: " + ship.hp + 
                "\nInvasion: " + Mathf.Ceil(20 - spwn.waveCD) + " s." + 
                "\nWave #" + spwn.f;

        }

    }
}
