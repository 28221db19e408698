using UnityEngine;

/// <summary>
/// A planet of the menu's backdrop: each frame it hands the positions of the planets that shadow it,
/// and how many there are, to its material, from which the planet's shader draws the shadows.
/// </summary>
public class Planet : MonoBehaviour {

    Transform[] shadows = new Transform[0];

    public void setShadowNumber(int n)
    {
        shadows = new Transform[n];
    }

    public void setShadow(Transform caster, int slot)
    {
        shadows[slot] = caster;
    }

    void Update()
    {
        Vector4[] positions = new Vector4[shadows.Length];
        for (int i = 0; i < shadows.Length; i++)
        {
            positions[i] = shadows[i].position;
        }
        Material material = GetComponent<Renderer>().material;
        material.SetInt("_ShadowCount", shadows.Length);
        material.SetVectorArray("_ShadowPositions", positions);
    }
}
