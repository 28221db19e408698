using UnityEngine;

/// <summary>
/// The player's ship: bullets take their damage off hp; while die is set (outside the safe zone,
/// as killer tells it) it loses 2 hp a second, like the ships of EnemyScript.
/// </summary>
public class ShipScript : MonoBehaviour {

    public float hp = 100;
    public bool die;

    void Update()
    {
        if (die)
        {
            hp -= 2 * Time.deltaTime;
        }
    }
}
