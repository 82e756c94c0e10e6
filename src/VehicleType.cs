/// <summary>
/// Names the ten vehicle kinds, including transport truck variants carrying vehicles or pallets.
/// </summary>
public enum VehicleType
{
    Forklift,
    Bulldozer,
    Excavator,
    Crane,
    Loader,
    CementTruck,
    DumpTruck,
    TransportTruck,
    TransportTruckWithVehicles,
    TransportTruckWithPallets
}
