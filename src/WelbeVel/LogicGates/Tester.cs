/*
 * Wraps LogicGateFactory in small methods that evaluate a two-input AND gate through each
 * construction route: an input array, an explicit size of 2, no size, and a caller-chosen size
 * followed by AddInput calls. TestSequence hands gate types and inputs to SequencValidator.
 */
namespace WelbeVel.LogicGates
{
	using Api;

	public class Tester
	{
		public byte ValidateANDWithInputArray(byte input1, byte input2)
		{
			var inputs = new byte[2];
			inputs[0] = input1;
			inputs[1] = input2;
			var logicGate = LogicGateFactory.GetLogicGate(GateTypes.AND, inputs);
			return logicGate.Validate();
		}

		public byte ValidateANDWithAddInput(byte input1, byte input2)
		{
			var logicGate = LogicGateFactory.GetLogicGate(GateTypes.AND, 2);
			logicGate.AddInput(input1);
			logicGate.AddInput(input2);
			return logicGate.Validate();
		}

		public byte ValidateANDWithAddInputWithoutSettingSize(byte input1, byte input2)
		{
			var logicGate = LogicGateFactory.GetLogicGate(GateTypes.AND);
			logicGate.AddInput(input1);
			logicGate.AddInput(input2);
			return logicGate.Validate();
		}

		public byte ValidateANDWithSettingSizeToHigherThen2(byte input1, byte input2, int size)
		{
			// Only two inputs are added, so any size above 2 leaves size minus two slots without
			// an AddInput call.
			var logicGate = LogicGateFactory.GetLogicGate(GateTypes.AND, size);
			logicGate.AddInput(input1);
			logicGate.AddInput(input2);
			return logicGate.Validate();
		}

		public byte TestSequence(GateTypes[] gateTypes, byte[] inputs)
		{
			var sequenceValidator = new SequencValidator();
			return sequenceValidator.Validate(gateTypes, inputs);
		}
	}
}
