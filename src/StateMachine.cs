using System;
using System.Reflection;

/// <summary>
/// Maps each enum value to the Begin_, Update_ and End_ methods of the owner, found by name through
/// reflection.
/// </summary>
public class StateMachine<T> where T:struct,IConvertible
{
    System.Action[] StartState, UpdateState, EndState;

    object stateClass; // our link to the outside world
    bool isInitialized = false; // this means we start up in our *Start* state

    public StateMachine(object className)
    {
        if (!typeof(T).IsEnum)
        {
            throw new ArgumentException("T must be an enumerated type");
        }

        stateClass = className;
        CreateDelegate(); // set up all of our links to the external class
    }

    public T oldState { get; private set; }

    public T currentState { get; private set; }

    public T newState { get; private set; }

    ~StateMachine()
    {
        for (int i = 0; i < StartState.Length; i++)
        {
            StartState[i] = null;
            UpdateState[i] = null;
            EndState[i] = null;
        }
    }

    // allow outside classes to set a new state
    public void SetState(T state,bool forceUpdate = false)
    {
        if (!typeof(T).IsEnum)
        {
            throw new ArgumentException("T must be an enumerated type");
        }

        // Enum values are used as array indices, so the enum must run from 0 with no gaps.
        int curState = (int)(object)state;

        // A repeated request for the current or pending state is ignored after the first SetState;
        // the first call always runs even for the default state.
        if (((int)(object)currentState == curState) || ((int)(object)newState == curState))
        {
            if (isInitialized)
            {
                // already in the state...don't want to go back to it does anything
                // *stupid* like doing an initial render twice
                return;
            }
        }

        int prevState = (int)(object)currentState;
        newState = state;

        // The End_ handler of the previous state is skipped on the first transition.
        if ((EndState[prevState] != null) && isInitialized)
        {
            EndState[prevState]();
        }

        isInitialized = true;
        oldState = currentState;
        currentState = state;

        if ( StartState[curState] != null)
        {
            StartState[curState]();
        }

        // forceUpdate runs the Update_ handler straight after Begin_ in the same call.
        if(forceUpdate && UpdateState[curState] != null)
            UpdateState[curState]();
    }

    void CreateDelegate()
    {
        // resize the arrays to fit all of the potential delegate methods
        string[] names = Enum.GetNames(typeof(T));
        Array.Resize(ref StartState, names.Length);
        Array.Resize(ref UpdateState, names.Length);
        Array.Resize(ref EndState, names.Length);

        // populate our delegate methods (see ConfigDelegate for details)
        for (int i = 0; i < names.Length; i++)
        {
            StartState[i] = ConfigDelegate("Begin_" + names[i]);
            UpdateState[i] = ConfigDelegate("Update_" + names[i]);
            EndState[i] = ConfigDelegate("End_" + names[i]);
        }
    }

    System.Action ConfigDelegate(string functionName)
    {

        // Lookup ignores case and visibility, but the delegate is bound by the exact name, so a
        // method differing only in case would fail to bind.
        MethodInfo mInfo = stateClass.GetType().GetMethod(functionName, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);

        // return null if it can't find the matching function name
        if (mInfo != null)
        {
            // Matching methods must take no parameters and return void to bind to Action.
            return (Action)Delegate.CreateDelegate(typeof(System.Action), stateClass, functionName);
        }

        return null;

    }

    // for accessing outside of Update

    public void Update()
    {
        // Before the first SetState this runs the handler of the enum's default value.
        int curState = (int)(object)currentState;
        if (UpdateState[curState] != null)
        {
            UpdateState[curState]();
        }
    }
}
