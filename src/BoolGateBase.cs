/*
 * A base gate with a settable Active flag; Mask and Validate throw NotImplementedException unless
 * a subclass overrides them.
 */
using UnityEngine;

public abstract class BoolGateBase : MonoBehaviour, IBoolGate {

	protected bool _Active = false;

	public bool Active { get { return _Active; } set { _Active = value; } }



    public virtual int Mask()
    {
        throw new System.NotImplementedException();
    }

    public virtual bool Validate()
    {
        throw new System.NotImplementedException();
    }
}
