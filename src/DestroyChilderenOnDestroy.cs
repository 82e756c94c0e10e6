/*
 * Destroys every listed object when this component is destroyed, iterating from last to first.
 */
using UnityEngine;

public class DestroyChilderenOnDestroy : MonoBehaviour 
{
    public GameObject[] children;

	private void OnDestroy()
    {
        for (int i = children.Length - 1; i >= 0; i--)
        {
            Destroy(children[i]);            
        } 
    }
}
