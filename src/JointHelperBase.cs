/*
 * Base component for joint helpers: declares the connect, configure, instantiate, load and save
 * steps, and gives subclasses protected methods that raise one UnityEvent per step.
 */
using UnityEngine;
using UnityEngine.Events;

public abstract class JointHelperBase : MonoBehaviour {
	public UnityEvent OnConnected;
	public UnityEvent OnReleased;

	public UnityEvent OnInstantiated;
	public UnityEvent OnLoaded;
	public UnityEvent OnSaved;

	protected Joint _joint;
	protected GameObject _connectedObject;

	/// <summary>
	/// Serialized so they show in the Inspector; subclasses fill them from their Instantiation
	/// overloads.
	/// </summary>
	[SerializeField] protected string _data;
	[SerializeField] protected object _jointData;

	// ReSharper disable Unity.PerformanceAnalysis
	public abstract void ConfigureJoint(object data);

	public abstract void Instantiation();
	public abstract void Instantiation(string data);
	public abstract void Instantiation(object data);

	public abstract void Connect(GameObject connectedObject, Rigidbody rigidBody);
	public abstract void Release();

	public abstract object Load(string data);
	public abstract void Save(object data);
	
	/// <summary>
	/// The null-conditional invoke means an event with no UnityEvent assigned is skipped instead of
	/// throwing.
	/// </summary>
	protected void Connected() { OnConnected?.Invoke(); }
	protected void Released() { OnReleased?.Invoke(); }

	protected void Instantiated() { OnInstantiated?.Invoke(); }
	protected void Loaded() { OnLoaded?.Invoke(); }
	protected void Saved() { OnSaved?.Invoke(); }
}
