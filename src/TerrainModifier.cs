using UnityEngine;

/// <summary>
/// Each frame, stamps alphaShape into the terrain tagged TerrainObjective, centred on this object.
/// </summary>
public class TerrainModifier : MonoBehaviour, IBehaviourState
{
    private Terrain terr;
    private int hmWidth; // Heightmap width
    private int hmHeight; // Heightmap height
    private int posXInTerrain; // Position of this game object in terrain width (x axis)
    private int posYInTerrain; // Position of this game object in terrain height (z axis)
    
    public string AllowedTag = "TerrainObjective";
    public float terrainSubtractFactor = .2f;

    public bool HasHeightRequirement = false;
    public float minHeight = 4f;
    
    private float[,] originalHeights;
    protected float[,] alphaShape;
    private int size;
    private float heightFromGround;
    protected float subtractFactor = 0;

    [SerializeField]
    protected bool _isEnabled = false;

    public bool IsEnabled()
    {
        return _isEnabled;
    }

    public void SetEnabledState(bool isEnabled)
    {
        _isEnabled = isEnabled;
    }

    public void ToggleEnabledState()
    {
        _isEnabled = !_isEnabled;
    }

    protected virtual void Start()
    {
        BakedAlphaArray baa = GetComponent<BakedAlphaArray>();

        alphaShape = baa.GetAlphaShape2D();

        size = baa.GetSize();

        // If several terrains carry the tag, the last one found is used.
        foreach (Terrain terrain in FindObjectsOfType<Terrain>())
        {
            if(terrain.gameObject.tag == "TerrainObjective")
            {
                terr = terrain;
            }
        }

        if (terr != null)
        {
            // The heights snapshot taken here is what OnDestroy writes back.
            hmWidth = terr.terrainData.heightmapWidth;
            hmHeight = terr.terrainData.heightmapHeight;

            //saves terrain at original state
            originalHeights = terr.terrainData.GetHeights(0, 0, terr.terrainData.heightmapWidth, terr.terrainData.heightmapHeight);
        }

        subtractFactor = terrainSubtractFactor;
    }

    void Update()
    {
        if (terr != null)
        {
            Vector3 tempCoord = (transform.position - terr.gameObject.transform.position); // Gets the position of gameobject without terrain effect
            Vector3 coord;
            coord.x = tempCoord.x / terr.terrainData.size.x; // Passes values to Vector3 with respect to terrain size.
            coord.y = tempCoord.y / terr.terrainData.size.y;
            coord.z = tempCoord.z / terr.terrainData.size.z;

            // Example: terrain 100 wide, hmWidth 513, object 50 in: coord 0.5 gives column 256.
            posXInTerrain = (int)(coord.x * hmWidth); // Position calculations
            posYInTerrain = (int)(coord.z * hmHeight);

            // Positions within half the brush size of an edge are skipped, so the brush stays inside.
            if (posXInTerrain < size / 2 || posYInTerrain < size / 2 || posXInTerrain >= hmWidth - size / 2 || posYInTerrain >= hmHeight - size / 2)
            {
                return;
            }

            if (!_isEnabled)
            {
                return;
            }

            //Check if terrain height is reachable (close to ground)
            if (HasHeightRequirement)
            {                
                RaycastHit hit;
                bool success = false;
                if (Physics.Raycast(transform.position, Vector3.down, out hit, Mathf.Infinity))
                {
                    success = hit.collider.tag == AllowedTag;
                    heightFromGround = hit.distance;
                    Debug.DrawRay(transform.position, Vector3.down, Color.red);
                }

                float terrainHeight = terr.terrainData.GetHeight(posXInTerrain, posYInTerrain);
                // The ray must hit the allowed ground, and the distance to it must be less than the
                // terrain height at this cell, or nothing changes this frame.
                if (!success || heightFromGround >= terrainHeight)
                {
                    return;
                }
            }

            int halfSize = size / 2;

            float[,] heights = terr.terrainData.GetHeights(posXInTerrain - halfSize, posYInTerrain - halfSize, size, size);
            // Scaled by frame time. At 0.2 and 0.016 s, each cell changes by 0.0032 times its
            // alpha weight, in normalized heightmap units.
            float actionForce = Time.deltaTime * subtractFactor;
            for (int i = 0; i < size; i++)
            {
                for (int j = 0; j < size; j++)
                {
                    float subtractHeight = actionForce * alphaShape[i, j];
                    // Lowering skips cells already at zero. Raising always applies.
                    if ((subtractHeight > 0 && heights[i, j] > 0) || subtractHeight < 0)
                    {
                        heights[i, j] -= subtractHeight;
                        // If the subclass zeroes subtractFactor here, actionForce is already
                        // fixed, so the rest of this frame's loop still runs.
                        OnTerrainModified(subtractHeight);
                    }
                }
            }
            terr.terrainData.SetHeights(posXInTerrain - halfSize, posYInTerrain - halfSize, heights);
        }
    }

    protected virtual void OnTerrainModified(float amount)
    {

    }

    private void OnDestroy()
    {
        if (terr != null)
        {
            // Heightmap edits go straight into the shared TerrainData, so the original heights are
            // restored here.
            terr.terrainData.SetHeights(0, 0, originalHeights);
        }
    }
}
