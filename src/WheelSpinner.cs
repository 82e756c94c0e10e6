using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class WheelSpinner : MonoBehaviour {

    private CurvyLineFollow clf;

    public List<Transform> wheels;

    private int counter;
    
    public int MaxLookUpDepth = 2;

	void Start () {
        clf = GetComponent<CurvyLineFollow>();


        // so children can be visible to us
        DOVirtual.DelayedCall(0.5f, CollectWheels);
    }

    void Update()
    {

        if (clf != null)
        {
            foreach (Transform t in wheels)
            {
                // Speed is used directly as degrees per frame, so spin rate depends on frame rate.
                t.localRotation *= Quaternion.Euler(clf.Speed, 0, 0);
            }
        }
    }

    private void CollectWheels()
    {
        counter = 0;
        wheels = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            FindWheels(transform.GetChild(i));
        }
    }

    private void FindWheels(Transform child)
    {
        

        // Any child whose name contains "wheel" in any case counts.
        if (child.name.ToLower().Contains("wheel"))
        {
            wheels.Add(child);
        }

        // counter is how many levels this child lies below the direct children; past
        // MaxLookUpDepth its own children are not searched.
        if (counter > MaxLookUpDepth)
        {
            return;
        }

        counter++;
        for (int i = 0; i < child.childCount; i++)
        {
            FindWheels(child.GetChild(i));
        }
        counter--;
    }
}
