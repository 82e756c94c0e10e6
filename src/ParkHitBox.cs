/*
 * Records whether a Car or Trailer collider is in this trigger; ParkSpot checks this flag on each
 * of its hit boxes. Any exit with one of those tags clears the flag, and disabling resets it.
 */
using UnityEngine;

public class ParkHitBox : MonoBehaviour
{
    public bool isTriggerd { get; set; }
    
    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Car" ||other.tag == "Trailer")
        {
            isTriggerd = true;
        }
    }
    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Car" || other.tag == "Trailer")
        {
            isTriggerd = true;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Car"|| other.tag == "Trailer")
        {
            isTriggerd = false;
        }
    }

    private void OnDisable()
    {
        isTriggerd = false;
    }
}
