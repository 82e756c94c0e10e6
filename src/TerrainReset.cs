/*
 * Copies the terrain's full heightmap on Awake and writes it back when the object is disabled or
 * destroyed, which undoes changes made to the terrain at runtime.
 */
using UnityEngine;

public class TerrainReset : MonoBehaviour
{
    public Terrain myTerrain;
    public Object RawData;
    public float[,] curHeightMap;

    private void Awake()
    {
        myTerrain = GetComponent<Terrain>();
        SaveTerrain();
    }

    private void OnDisable()
    {
        LoadTerrain();
    }

    private void OnDestroy()
    {
        LoadTerrain();
    }
    
    public void SaveTerrain()
    {
        // The copy covers the whole grid from the origin, so writing it back at 0,0 restores every
        // sample.
        curHeightMap = myTerrain.terrainData.GetHeights(0, 0, myTerrain.terrainData.heightmapWidth, myTerrain.terrainData.heightmapHeight);
    }

    public void LoadTerrain()
    {
        myTerrain.terrainData.SetHeights(0, 0, curHeightMap);
    }
}
