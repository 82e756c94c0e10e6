using WelbeVel;
using WelbeVel.Events.Api;

/// <summary>
/// Event triggers <see cref="VehicleControlType"/> changed.
/// </summary>
public class ControTypeChangedEvent : VehicleControlTypeEvent
{
	/// <summary>
	/// Reports a control type change; TestEvents listens for this type.
	/// </summary>
	public ControTypeChangedEvent(VehicleControlType controlType, string id) : base(controlType, id) { }
}

/// <summary>
/// Change <see cref="VehicleControlType"/> from external script.<br/>
/// Use with the 'debug' console.
/// 
/// </summary>
public class ChangeControlTypeEvent : VehicleControlTypeEvent
{
	/// <summary>
	/// Asks for a change of control type; it carries the wanted type and an ID.
	/// </summary>
	public ChangeControlTypeEvent(VehicleControlType controlType, string id) : base(controlType, id) { }
}

/// <summary>
/// Toggle <see cref="VehicleControlType"/> from external script<br/>
/// Use with the 'debug' console.
/// </summary>
public class ToggleControlTypeEvent : VehicleControlTypeEvent
{
	/// <summary>
	/// Asks for a toggle of the control type; it carries the same fields as the change request.
	/// </summary>
	public ToggleControlTypeEvent(VehicleControlType controlType, string id) : base(controlType, id) { }
}

/// <summary>
/// Wrapper for ControlType
/// </summary>
public class VehicleControlTypeEvent : BaseEvent
{
	public readonly VehicleControlType ControlType;
	/// <summary>
	/// ID is stored as given; nothing here checks it for null or empty.
	/// </summary>
	public readonly string ID;

	public VehicleControlTypeEvent(VehicleControlType controlType, string id)
	{
		ControlType = controlType;
		ID = id;
	}
}
