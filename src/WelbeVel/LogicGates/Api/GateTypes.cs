/*
 * Logic gate kinds with fixed values; NULL is 0 and WIRE is 7.
 */
namespace WelbeVel.LogicGates.Api
{
    public enum GateTypes
    {
        NULL = 0,
        AND = 1,
        OR = 2,
        XOR = 3,
        NOR = 4,
        NAND = 5,
        XNOR = 6,
        WIRE = 7
    }
}
