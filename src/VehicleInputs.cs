/// <summary>
/// Lists the inputs a vehicle can receive: steering, throttle, brake, vehicle selections and
/// machine moves such as fork, hook, scoop and arm, with None last.
/// </summary>
public enum VehicleInputs
{
    Left,
    Right,
    Throttle,
    Brake,
    Bulldozer,
    Crane,
    Excavator,
    Forklift,
    CementTruck,
    DumpTruck,
    TransportTruck,
    Loader,
    ForkDown,
    ForkUp,
    VehicleAction,
    HookUp,
    HookDown,
    RotateLeft,
    RotateRight,
    ScoopUp,
    ScoopDown,
    InnerArmUp,
    InnerArmDown,
    OuterArmUp,
    OuterArmDown,
    ArmExtend,
    ArmRetract,
    None
}
