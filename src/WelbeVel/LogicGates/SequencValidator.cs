/*
 * Folds a row of input bits left to right through a chain of gates. The first gate gets inputs 0
 * and 1, and each following gate gets the running result and the next input. For types [A, B] and
 * inputs [x0, x1, x2] the result is B(A(x0, x1), x2). Fewer than two inputs return 0.
 */
using WelbeVel.LogicGates.Api;

namespace WelbeVel.LogicGates {
    public class SequencValidator {
        public byte Validate(GateTypes[] gateTypes, byte[] inputs) {
            if(inputs.Length <= 1) return 0;
            byte result = 0;
            GateTypes lastType = GateTypes.NULL;
            int k = 0;

            // Without gate types, every step uses GateTypes.NULL. Otherwise at least inputs.Length
            // - 1 types are needed, since k advances once per step.
            if(gateTypes == null || gateTypes.Length == 0) {
                gateTypes = new GateTypes[inputs.Length];
                for(int i = 0; i < gateTypes.Length; i++) {
                    gateTypes[i] = lastType;
                }
            }
            

            for(int i = 0; i < inputs.Length; i++) {
                if(i == 0) {
                    lastType = gateTypes[k];
                    result = Result(lastType, inputs[i], inputs[i + 1]);
                    k++;
                }
                if(i > 1 && i != inputs.Length) {
                    lastType = gateTypes[k];
                    result = Result(lastType, result, inputs[i]);
                    k++;
                }
            }
            return result;
        }

        private byte Result(WelbeVel.LogicGates.Api.GateTypes gateType, byte input1, byte input2) {
            WelbeVel.LogicGates.Api.ILogicGate gate = LogicGateFactory.GetLogicGate(gateType);
            gate.AddInput(input1);
            gate.AddInput(input2);
            return gate.Validate();
        }
    }
}
