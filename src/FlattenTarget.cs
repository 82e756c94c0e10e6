/*
 * A trigger zone that collects sand from a bulldozer. When a collider that shares this object's
 * tag and carries a BulldozerTerrainModifier enters, it is told it is inside this zone; when it
 * leaves, it is told it is in no zone. Sand is then delivered through GiveSand.
 */
using UnityEngine;
using UnityEngine.Events;

public class FlattenTarget : MonoBehaviour
{
    [System.Serializable] public class FloatEvent : UnityEvent<float>{ }

    public float TargetSandAmount = 10f;
    private float curSand;

    public UnityEvent OnDumpTargetReached;
    public FloatEvent OnDumpingSand;

    bool complete;


    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == gameObject.tag)
        {			
			BulldozerTerrainModifier btm = other.GetComponent<BulldozerTerrainModifier>(); 	
			
			if(btm != null) {
				btm.ToggleInZone(true, this); 
			}
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == gameObject.tag)
        {

			BulldozerTerrainModifier btm = other.GetComponent<BulldozerTerrainModifier>(); 	
			
			if(btm != null) {
				btm.ToggleInZone(false, null); 
			}
           
        }
    }


    /// <summary>
    /// Progress is reported before clamping, so the completing call can pass more than 1. With a
    /// target of 10, current sand of 8 and a gift of 3, it reports 1.1, then clamps to 10 and fires
    /// OnDumpTargetReached once.
    /// </summary>
    public void GiveSand(float sand)
    {
        curSand += sand;

        if (OnDumpingSand != null)
            OnDumpingSand.Invoke(curSand / TargetSandAmount);

        if (!complete && curSand >= TargetSandAmount)
        {
            complete = true;

            curSand = TargetSandAmount;

            Debug.Log("COMPLETE");
            DumpTargetReached();
        }
    }

    void DumpTargetReached()
    {
        if (OnDumpTargetReached != null)
            OnDumpTargetReached.Invoke();
    }
}
