using WelbeVel;
using WelbeVel.Events.Api;

/// <summary>
/// Triggered by <see cref="ForkLiftEvents.ForkIsAtBegin"/>
/// </summary>
public class ForkLiftAtBeginEvent : AnimationState
{
	public ForkLiftAtBeginEvent() : base("ForkLift", BEGIN) { }
}

/// <summary>
/// Triggered by <see cref="ForkLiftEvents.ForkIsAtEnd"/>
/// </summary>
public class ForkLiftAtEndEvent : AnimationState
{
	public ForkLiftAtEndEvent() : base("ForkLift", END) {  }
}

/// <summary>
/// Excavator event with state BEGIN; ExcavatorEvents in this code never raises it.
/// </summary>
public class BucketIsOpenEvent : AnimationState
{
	public BucketIsOpenEvent() : base("Excavator", BEGIN) { }
}

/// <summary>
/// Excavator event with state END; ExcavatorEvents in this code never raises it.
/// </summary>
public class BucketIsClosedEvent : AnimationState
{
	public BucketIsClosedEvent() : base("Excavator", END) { }
}

/// <summary>
/// Event base class, you can fetch: 
/// AnimationName	: the name of the animation
/// State			: <see cref="BEGIN"/> (0) or <see cref="END"/> (1)
/// </summary>
public class AnimationState : BaseEvent
{
	/// <summary>
	/// You can compare a <see cref="float"/> value like a flag or something els.
	/// Are you at BEGIN or MOVING or at END (do whatever you want)
	/// </summary>
	public const float BEGIN = 0f;
	/// <summary>
	/// State is a float so values between BEGIN and END, such as 0.5, can mean partway.
	/// </summary>
	public const float END = 1f;

	public readonly string AnimationName;
	public readonly float State;

	/// <summary>
	/// Name and state are fixed at construction; listeners tell events apart by name and state.
	/// </summary>
	public AnimationState(string name, float state)
	{
		AnimationName = name;
		State = state;
	}

}
