/*
 * Base for vehicle animation components. A subclass fills _mixers, either directly or by building
 * one mixer per clip. Instantiation then sets up each mixer and marks the component ready. Once
 * the component is also enabled, whichever of Update, FixedUpdate or LateUpdate matches
 * _updateMode applies every mixer's weight. Play hands the first mixer's playable to the animator,
 * so _animator must be assigned first.
 */
using UnityEngine;
using UnityEngine.Experimental.Director;

public class VehicleAnimationBase : MonoBehaviour
{
	const string LOG_PREFIX = "Log";
	const string LOG_WARNING_PREFIX = "Warning";
	const string LOG_ERROR_PREFIX = "Error";

	[SerializeField]
	protected bool _isDebugging;

	/// <summary>
	/// Every mixer is updated each frame, but Play sends only the first one to the animator.
	/// </summary>
	[SerializeField]
	protected AnimationMixer[] _mixers;

	[SerializeField]
	protected UpdateMode _updateMode;

	protected Animator _animator;

	[SerializeField]
	protected bool _isEnabled;

	protected bool _isInstantiated;

	public bool IsDebugging {
		get { return _isDebugging; }
	}

	public bool IsEnabled {
		get { return _isEnabled; }
	}

	public bool IsInstantiated {
		get { return _isInstantiated; }
	}

	public Animator Animator {
		get { return _animator; }
	}

	public AnimationMixer[] Mixers {
		get { return _mixers; }
	}

	public UpdateMode UpdateMode {
		get { return _updateMode; }
	}

	public void SetDebugging (bool isDebugging)
	{
		_isDebugging = isDebugging;
	}

	public void SetEnabled (bool isEnabled)
	{
		_isEnabled = isEnabled;
		_animator.Play (string.Empty, 0, 0.5f);
	}

	public virtual void UpdateInput (float input)
	{
		
	}

	protected virtual void Instantiation ()
	{
		for (int i = 0; i < _mixers.Length; i++) {
			AnimationMixer mix = _mixers [i];
			mix.Instantiation ();
		}

		_isInstantiated = true;
		Log ("Is Instantiated");
	}

	/// <summary>
	/// Replaces any existing mixers with one mixer per clip, in clip order, and then instantiates
	/// them all.
	/// </summary>
	protected virtual void Instantiation (AnimationClip[] clips)
	{
		_mixers = new AnimationMixer[clips.Length];

		for (int i = 0; i < clips.Length; i++) {
			AnimationClip clip = clips [i];

			AnimationMixer mix = new AnimationMixer (clip);

			_mixers [i] = mix;
		}

		Instantiation ();
	}

	protected virtual void Instantiation (AnimationMixer[] mixers)
	{
		_mixers = mixers;
		Instantiation ();
	}

	/// <summary>
	/// _updateMode picks exactly one of the three callbacks to apply the mixer weights. The other
	/// two return at once.
	/// </summary>
	protected virtual void Update ()
	{
		if (_updateMode != UpdateMode.Update)
			return;

		if (!CheckIfReady ())
			return;

		foreach (AnimationMixer mixer in _mixers) {
			mixer.Update ();
		}
	}

	protected virtual void FixedUpdate ()
	{
		if (_updateMode != UpdateMode.FixedUpdate)
			return;

		if (!CheckIfReady ())
			return;

		foreach (AnimationMixer mixer in _mixers) {
			mixer.Update ();
		}
	}

	protected virtual void LateUpdate ()
	{
		if (_updateMode != UpdateMode.LateUpdate)
			return;

		if (!CheckIfReady ())
			return;

		foreach (AnimationMixer mixer in _mixers) {
			mixer.Update ();
		}
	}

	/// <summary>
	/// Ready only after Instantiation has run and SetEnabled(true) has been called, with a mixer
	/// array present.
	/// </summary>
	protected bool CheckIfReady ()
	{
		if (!_isEnabled || !_isInstantiated || _mixers == null)
			return false;

		return true;
	}

	/// <summary>
	/// Needs at least one mixer and an assigned animator.
	/// </summary>
	protected virtual void Play ()
	{
		Play (_mixers [0].Playable);
	}

	protected virtual void AddInput (int index, AnimationPlayable source)
	{
		if (!CheckIndex (index))
			return;

		_mixers [index].AddInput (source);
	}

	/// <summary>
	/// Without applyIndexAsInput, this targets input slot 0 of the chosen mixer. For example,
	/// SetInput(2, 0.3) sets weight 0.3 on slot 0 of mixer 2, and with the flag it sets slot 2.
	/// </summary>
	protected virtual void SetInput (int index, float input, bool applyIndexAsInput = false)
	{
		if (!CheckIndex (index))
			return;

		_mixers [index].SetInput (applyIndexAsInput ? index : 0, input);
	}

	/// <summary>
	/// Output appears only while debugging is on. The color tags tint the message in the Unity
	/// console.
	/// </summary>
	protected void Log (string message)
	{
		if (!_isDebugging)
			return;

		Debug.Log ("<color=green>" + this + " - " + "Log : " + message + "</color>");
	}

	protected void LogWarning (string message)
	{
		if (!_isDebugging)
			return;

		Debug.LogWarning ("<color=yellow>" + this + " - " + "Log : " + message + "</color>");
	}

	protected void LogError (string message)
	{
		if (!_isDebugging)
			return;

		Debug.LogError ("<color=red>" + this + " - " + "Log : " + message + "</color>");
	}

	/// <summary>
	/// False when there are no mixers or the index falls outside the array.
	/// </summary>
	protected bool CheckIndex (int index)
	{
		if (_mixers == null)
			return false;

		return index >= 0 && index < _mixers.Length;
	}

	void Play (Playable playable)
	{
		_animator.Play (playable);
	}
}
