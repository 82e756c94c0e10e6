/*
 * Destroys its own object on a collision with an object whose tag equals TagMask.
 */
using UnityEngine;

public class DestroyOnCollision : MonoBehaviour 
{
    public string TagMask;

	private void OnCollisionEnter(Collision col)
    {
        if(TagMask == col.gameObject.tag)
        {
            Destroy(gameObject);
        }
    }
}
