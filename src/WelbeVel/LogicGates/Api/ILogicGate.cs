/*
 * A gate that takes byte inputs one at a time and yields a byte output.
 */
namespace WelbeVel.LogicGates.Api
{
    public interface ILogicGate
    {
        byte[] Inputs { get; }
        int Count { get; }
        byte Validate();
        byte Output { get; }
        void AddInput(byte input);
    }
}
