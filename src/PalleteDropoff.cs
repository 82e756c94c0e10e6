/// <summary>
/// Two dropoff kinds, bricks or carton.
/// </summary>
public enum PalleteDropoff
{
    DropoffBricks,
    DropoffCarton
}
