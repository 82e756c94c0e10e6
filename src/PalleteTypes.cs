/// <summary>
/// Two kinds, bricks or carton, named by their enum values.
/// </summary>
public enum PalleteTypes
{
    PalleteBricks,
    PalleteCarton
}
