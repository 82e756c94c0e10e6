/*
 * Two-input logic gates over byte values. Inputs come from AddInput or the constructor. Validate
 * computes the output from the first two slots, stores it in Output and returns it. AND, OR and
 * XOR work bitwise on the raw bytes, while NAND, NOR and XNOR compare inputs with 0 and 1, so for
 * other values the groups disagree: AND of 2 and 2 gives 2, NAND gives 1.
 */
using WelbeVel.LogicGates.Api;

namespace WelbeVel.LogicGates.Impl {
  public abstract class BaseLogicGate : ILogicGate {

    public const int DEFAULT_SIZE = 2;
    protected byte[] _inputs;
    protected byte _output;
    /// <summary>
    /// Counts inputs taken through AddInput. It starts at 0 even when an array is passed in, so
    /// AddInput then overwrites from index 0.
    /// </summary>
    protected int _count;

    public BaseLogicGate() : this(DEFAULT_SIZE) { }
    /// <summary>
    /// Keeps the given array itself, so later changes the caller makes to it show up in Inputs and
    /// in Validate.
    /// </summary>
    public BaseLogicGate(byte[] inputs) {
      _inputs = inputs;
    }
    /// <summary>
    /// Slots start at 0. With a size above 2, the extra slots stay 0 because AddInput stops after
    /// two and Validate reads only indexes 0 and 1.
    /// </summary>
    public BaseLogicGate(int size) {
      _inputs = new byte[size];
      for(int i = 0; i < _inputs.Length; i++) {
        _inputs[i] = 0;
      }
    }

    public byte[] Inputs {
      get {
        return _inputs;
      }
    }
    public int Count {
      get {
        return _count;
      }
    }
    public byte Output {
      get {
        return _output;
      }
    }

    /// <summary>
    /// Stores inputs in order and ignores any after DEFAULT_SIZE (2) or past the array's end.
    /// </summary>
    public void AddInput(byte input) {
      if(_count >= BaseLogicGate.DEFAULT_SIZE || _count >= _inputs.Length) {
        return;
      }
      _inputs[_count] = input;
      _count++;
    }

    public abstract byte Validate();
  }

  public class ANDGate : BaseLogicGate {
    public ANDGate() : base() { }
    public ANDGate(int size) : base(size) { }
    public ANDGate(byte[] inputs) : base(inputs) { }

    public override byte Validate() {
      return _output = (byte)(_inputs[0] & _inputs[1]);
    }
  }

  public class NANDGate : BaseLogicGate {
    public NANDGate() : base() { }
    public NANDGate(int size) : base(size) { }
    public NANDGate(byte[] inputs) : base(inputs) { }

    public override byte Validate() {
      return _output = _inputs[0] == 1 && _inputs[1] == 1 ? (byte)0 : (byte)1;
    }
  }

  public class NORGate : BaseLogicGate {
    public NORGate() : base() { }
    public NORGate(int size) : base(size) { }
    public NORGate(byte[] inputs) : base(inputs) { }

    public override byte Validate() {
      return _output = _inputs[0] == 0 && _inputs[1] == 0 ? (byte)1 : (byte)0;
    }
  }

  public class ORGate : BaseLogicGate {
    public ORGate() : base() { }
    public ORGate(int size) : base(size) { }
    public ORGate(byte[] inputs) : base(inputs) { }

    public override byte Validate() {
      return _output = (byte)(_inputs[0] | _inputs[1]);
    }
  }

  /// <summary>
  /// Outputs 0 whatever the inputs.
  /// </summary>
  public class NullGate : BaseLogicGate {
    public NullGate() : base() { }

    public override byte Validate() {
      return _output = 0;
    }
  }

  /// <summary>
  /// Has one input; AddInput ignores any after the first.
  /// </summary>
  public class Wire : BaseLogicGate {
    public Wire() : base(1) { }
    
    public override byte Validate() {
      return _output = _inputs[0];
    }
  }

  public class XNORGate : BaseLogicGate {
    public XNORGate() : base() { }
    public XNORGate(int size) : base(size) { }
    public XNORGate(byte[] inputs) : base(inputs) { }

    public override byte Validate() {
      return _output = _inputs[0] == _inputs[1] ? (byte)1 : (byte)0;
    }
  }

  public class XORGate : BaseLogicGate {
    public XORGate() : base() { }
    public XORGate(int size) : base(size) { }
    public XORGate(byte[] inputs) : base(inputs) { }

    public override byte Validate() {
      return _output = (byte)(_inputs[0] ^ _inputs[1]);
    }
  }
}
