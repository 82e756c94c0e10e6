/*
 * Moves the object back and forth forever between its start local position and that position plus
 * the offsets, using a DOTween yoyo loop.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;

public class TweenYoyo : MonoBehaviour {

	public float XToOffset = 0;
	public float YToOffset = 1.0f;
	public float ZToOffset = 0;
	public float duration = 1;
	public Ease EaseType;

	void Start () {
		// The target is computed once here, so later offset changes have no effect.
		transform.DOLocalMove (transform.localPosition + new Vector3(XToOffset,YToOffset,ZToOffset), duration).SetLoops (-1, LoopType.Yoyo).SetEase (EaseType);
	}


}
