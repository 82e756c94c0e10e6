/*
 * Attaches a string terrain identifier to a GameObject as a component.
 */
using UnityEngine;

public class EasyRoads3DTerrainID : MonoBehaviour {

    public string terrainid;
}
