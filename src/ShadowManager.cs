/*
 * At start, hands each Planet in the array the transforms of all other array entries.
 */
using UnityEngine;

public class ShadowManager : MonoBehaviour{
    public GameObject [] planet = new GameObject[10];
    
    void Start() 
    {
        if(planet.Length > 10 || planet.Length == 0)
            return;
        for (int i = 0; i < planet.Length; i++)
        {
            if(planet[i].GetComponent<Planet>())
            {
                planet[i].GetComponent<Planet>().setShadowNumber(planet.Length - 1);
                // k skips the planet's own entry: for planet 1 of 3, planets 0 and 2 land in slots
                // 0 and 1.
                for (int j = 0, k = 0; j < planet.Length; j++)
                {
                    if(i != j)
                    {
                        planet[i].GetComponent<Planet>().setShadow(planet[j].transform, k);
                        k++;
                    }
                }
            }
        }
   }
}
