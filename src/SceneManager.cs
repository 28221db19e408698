/*
 * Spins each planet about its vertical axis every frame; holding Z or C turns the sun either way.
 */
using UnityEngine;

public class SceneManager : MonoBehaviour
{
    public float planetRotSpeed = 1.0f, sunRotSpeed = 1.0f;
    public Transform []planets = new Transform[9];
    public Transform sun;

    void Update()
    {
        foreach (Transform planet in planets){
            
            planet.Rotate(new Vector3(0, planetRotSpeed * Time.deltaTime, 0));
            
        }
        
        // If both keys are held, Z wins, because C is only checked in the else branch.
        if (Input.GetKey(KeyCode.Z)){
            sun.Rotate(new Vector3(0,sunRotSpeed * Time.deltaTime, 0));
        }
        
        else if (Input.GetKey(KeyCode.C)){
            sun.Rotate(new Vector3(0,-sunRotSpeed * Time.deltaTime, 0));
        }
        
    }
}
