/*
 * Each frame, poses the "Move" state on animator layers 0 to 3 at the normalized times set by the
 * four sliders, skipping any layer whose toggle is off.
 */
using UnityEngine;

public class AnimationTest5 : MonoBehaviour
{
	public Animator Animator;

	[Range(0f, 1f)]
	public float Input1 = 0f;

	[Range(0f, 1f)]
	public float Input2 = 0f;

	[Range(0f, 1f)]
	public float Input3 = 0f;

	[Range(0f, 1f)]
	public float Input4 = 0f;

	public bool EnabledInput1 = true;
	public bool EnabledInput2 = true;
	public bool EnabledInput3 = true;
	public bool EnabledInput4 = true;

	public void Update()
	{
		// Animator.Play with a normalized time jumps the layer straight to that point of the
		// state, so 0.5 shows the middle of "Move" on layer 0.
		if (EnabledInput1) Animator.Play("Move", 0, Input1);
		if (EnabledInput2) Animator.Play("Move", 1, Input2);
		if (EnabledInput3) Animator.Play("Move", 2, Input3);
		if (EnabledInput4) Animator.Play("Move", 3, Input4);
	}
}
