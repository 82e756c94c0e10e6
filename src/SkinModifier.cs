/*
 * Applies a saved material set to a mesh. The set index is saved in PlayerPrefs under a key built
 * from id and loaded on Awake.
 */
using UnityEngine;

public class SkinModifier : MonoBehaviour
{
    [System.Serializable]
    public class MaterialSet
    {
        public Material[] Materials;
    }

    public string id;
    public MaterialSet[] Materials;
    public MeshRenderer Mesh;

    public void Awake()
    {
        int index = PlayerPrefs.GetInt("SkinModifier_" + id, 0);
        SetSkin(index);
    }

    public void SetSkin(int index)
    {
        // An index at or past the end leaves the materials unchanged; SaveSkin stores an index
        // without applying it.
        if(index >= Materials.Length)
        {
            return; 
        }

        Mesh.materials = Materials[index].Materials;
    }

    public void SaveSkin(int index)
    {
        PlayerPrefs.SetInt("SkinModifier_" + id, index);
    }
}
