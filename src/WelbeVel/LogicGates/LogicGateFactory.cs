/*
 * Builds ILogicGate instances from a GateTypes value. All three public overloads funnel into one
 * private switch, passing NOT_USED for whichever of size or input array the caller left out. Each
 * per-gate helper picks a constructor: an explicit size first, then an input array, then the
 * parameterless one. WIRE ignores both, and an unmatched type yields a NullGate.
 */
namespace WelbeVel.LogicGates
{
    using Api;
    using Impl;

    public static class LogicGateFactory
    {
        /// <summary>
        /// Marks "no size given"; a caller passing -1 through the size overload is treated the same
        /// as omitting it.
        /// </summary>
        public const int NOT_USED = -1;

        public static ILogicGate GetLogicGate(GateTypes gateType, byte[] inputs)
        {
            // The array is only used when size is NOT_USED, so this overload reaches the array
            // constructor unless inputs is null.
            return GetLogicGate(gateType, NOT_USED, inputs);
        }

        public static ILogicGate GetLogicGate(GateTypes gateType, int size)
        {
            return GetLogicGate(gateType, size, null);
        }

        public static ILogicGate GetLogicGate(GateTypes gateType)
        {
            return GetLogicGate(gateType, NOT_USED, null);
        }

        private static ILogicGate GetLogicGate(GateTypes gateType, int size, byte[] inputs)
        {
            switch (gateType)
            {
                case GateTypes.AND:
                    return GetANDGate(size, inputs);
                case GateTypes.NAND:
                    return GetNANDGate(size, inputs);
                case GateTypes.NOR:
                    return GetNORGate(size, inputs);
                case GateTypes.OR:
                    return GetORGate(size, inputs);
                case GateTypes.XNOR:
                    return GetXNORGate(size, inputs);
                case GateTypes.XOR:
                    return GetXORGate(size, inputs);
                case GateTypes.WIRE:
                    return GetWire();
                default:
                    // Unrecognised gate types return a NullGate instead of throwing.
                    return new NullGate();
            }
        }

        private static ILogicGate GetANDGate(int size, byte[] inputs = null)
        {
            // Example: size 3 calls ANDGate(3); size NOT_USED with inputs {1,0} calls
            // ANDGate(inputs); with neither given it calls ANDGate().
            return size != NOT_USED ? new ANDGate(size) : (inputs != null ? new ANDGate(inputs) : new ANDGate());
        }

        private static ILogicGate GetNANDGate(int size, byte[] inputs = null)
        {
            return size != NOT_USED ? new NANDGate(size) : (inputs != null ? new NANDGate(inputs) : new NANDGate());
        }

        private static ILogicGate GetNORGate(int size, byte[] inputs = null)
        {
            return size != NOT_USED ? new NORGate(size) : (inputs != null ? new NORGate(inputs) : new NORGate());
        }

        private static ILogicGate GetORGate(int size, byte[] inputs = null)
        {
            return size != NOT_USED ? new ORGate(size) : (inputs != null ? new ORGate(inputs) : new ORGate());
        }

        private static ILogicGate GetXNORGate(int size, byte[] inputs = null)
        {
            return size != NOT_USED ? new XNORGate(size) : (inputs != null ? new XNORGate(inputs) : new XNORGate());
        }

        private static ILogicGate GetXORGate(int size, byte[] inputs = null)
        {
            return size != NOT_USED ? new XORGate(size) : (inputs != null ? new XORGate(inputs) : new XORGate());
        }

        private static ILogicGate GetWire()
        {
            return new Wire();
        }
    }
}
