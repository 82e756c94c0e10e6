/*
 * Scrolls the texture of track meshes in step with the forward speed of the parent Rigidbody, and
 * moves a blend value up or down depending on whether any wheel reports the sand material. Each
 * frame the local forward speed shifts the x offset and the blend, which is clamped to 0..1, and
 * both are written to every renderer's material, the blend as _Blend.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TrackMovement : MonoBehaviour 
{
	private Rigidbody rb;
	private Transform rbTransform;
	public MeshRenderer[] mr;
	private float yInit;
	private float xCurrent;
	public Wheel[] wheels;

    public PhysicMaterial sandPickupMaterial;
    private bool sandPickup;
	[Range(0,1)]
	public float sandPickupCurrent;
    public float sandPickupSpeed;
    public float scrollSpeed = 1f;

	private void Start()
	{
		rb = GetComponentInParent<Rigidbody>();
		rbTransform = rb.transform;
		// The texture's y offset is kept, while the scroll value goes into x.
		yInit = mr[0].material.mainTextureOffset.y;
		sandPickupCurrent = 0;
	}

	private void Update()
	{
		// Speed is taken in the body's own space, so driving in reverse scrolls the texture the
		// other way.
		float localSpeed = rbTransform.InverseTransformDirection(rb.velocity).z;
		xCurrent += -localSpeed * scrollSpeed * Time.deltaTime;

	    sandPickup = false;
	    
		for (int i = 0; i < wheels.Length; i++)
        {
			if(wheels[i].physicMaterial == sandPickupMaterial)
            {
				sandPickup = true;
			}
		}

		if(sandPickup)
        {
			sandPickupCurrent += localSpeed * sandPickupSpeed * Time.deltaTime;
            sandPickupCurrent = Mathf.Clamp01(sandPickupCurrent);

        }
        else
        {
			sandPickupCurrent -= localSpeed * sandPickupSpeed * Time.deltaTime;
            sandPickupCurrent = Mathf.Clamp01(sandPickupCurrent);
		}

		foreach(var item in mr)
		{
			item.material.mainTextureOffset = new Vector2(xCurrent, yInit);
			item.material.SetFloat("_Blend", sandPickupCurrent);
		}
	}
}
