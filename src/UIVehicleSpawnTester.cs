/*
 * Spawns the first vehicle prefab at start and swaps in the prefab at the same index whenever the
 * input button named after a vehicleNames entry is pressed.
 */
using UnityEngine;

using UnityStandardAssets.CrossPlatformInput;

public class UIVehicleSpawnTester : MonoBehaviour
{
    private GameObject spawnedVehicle;
    public GameObject[] vehiclePrefabs;

    public VehicleInputs[] vehicleNames;

	// Use this for initialization
	void Start ()
    {
        spawnedVehicle = Instantiate(vehiclePrefabs[0]);	
	}
	
	// Update is called once per frame
	void Update ()
    {
		for(int i = 0; i < vehicleNames.Length; i++)
        {
            if(CrossPlatformInputManager.GetButtonDown(vehicleNames[i].ToString()))
            {
                // vehicleNames and vehiclePrefabs are paired by index, so each name needs a prefab
                // at its position.
                Destroy(spawnedVehicle);
                spawnedVehicle = Instantiate(vehiclePrefabs[i]);
            }
        }
	}
}
