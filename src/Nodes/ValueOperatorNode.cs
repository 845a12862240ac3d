/*
 * Base class for plugin nodes that combine two or more plain value spreads with one ValueOperation
 * chosen by the subclass. It follows the same sequence as AbstractComplexOperation: SetPluginHost
 * sets the function, builds operand pins from the Input Count config or a fixed default, then adds
 * a Threaded toggle and a single output. Configurate resizes the operands when the count changes.
 * Evaluate collects raw pointers and lengths for every operand and passes them to
 * NativeOperations.ValueOperator.
 */
using System;
using System.Collections.Generic;
using VVVV.PluginInterfaces.V1;

namespace VVVV.Nodes
{
    public abstract class ValueOperatorNode
    {
        #region fields & pins
        protected IPluginHost FHost;

        protected IValueConfig vCfgInputCount;
        protected IValueIn vInThreaded;
        /// <summary>
        /// Operand pins in order; Input n sits at index n - 1 because SetInputs only adds or
        /// removes at the tail.
        /// </summary>
        protected List<IValueFastIn> FPinInputList = new List<IValueFastIn>();
        protected IValueOut vOutput;
        /// <summary>
        /// Set by the subclass in SetFunction before any pin exists, then passed unchanged into
        /// ValueOperator.
        /// </summary>
        protected ValueOperation FFunction;
        #endregion fields & pins


        protected abstract void SetFunction();
        protected abstract bool AreInputsDynamic();
        protected abstract int DefaultInputCount();

        public virtual void SetPluginHost(IPluginHost Host)
        {
            //pass host and create input and output pins
            FHost = Host;

            // Runs first so the operation is ready before the host can evaluate.
            SetFunction();

            if (AreInputsDynamic())
            {
                FHost.CreateValueConfig("Input Count",
                                        1,
                                        null,
                                        TSliceMode.Single,
                                        TPinVisibility.OnlyInspector,
                                        out vCfgInputCount);

                vCfgInputCount.SetSubType(2.0, double.MaxValue, 1, 2, false, false, true);
                // Builds the initial operand pins right away from the config value (default 2)
                // instead of waiting for a change.
                Configurate(vCfgInputCount);
            }

            else
            {
                // Fixed-count nodes never create the config pin, so vCfgInputCount stays null for
                // them.
                SetInputs(DefaultInputCount());
            }

            FHost.CreateValueInput("Threaded",
                                  1,
                                  null,
                                  TSliceMode.Single,
                                  TPinVisibility.OnlyInspector,
                                  out vInThreaded);

            // A range of 0 to 1 with step 1 makes Threaded a 0/1 switch; Evaluate treats values
            // above 0.5 as on.
            vInThreaded.SetSubType(0.0, 1.0, 1.0, 0.0, false, true, false);




            FHost.CreateValueOutput("Output",
                                   1,
                                   null,
                                   TSliceMode.Dynamic,
                                   TPinVisibility.True,
                                   out vOutput);

            vOutput.SetSubType(Double.MinValue, Double.MaxValue, 0.01, 0, false, false, false);
        }

        public virtual void Configurate(IPluginConfig Input)
        {

            //called when ConfigPin is connected
            if (AreInputsDynamic())
            {
                // Only the count pin drives resizing; other config pins pass through untouched.
                if (Input == vCfgInputCount)
                {
                    double InputVal;

                    vCfgInputCount.GetValue(0, out InputVal);
                    // Values below 2, such as 0 or 1.2, are raised to 2 before rounding.
                    InputVal = Math.Max(InputVal, 2); //at least 2 operands
                    // Convert.ToInt32 rounds half to even: 4.5 becomes 4 and 5.5 becomes 6.
                    SetInputs(Convert.ToInt32(InputVal));
                }

            }
        }

        public virtual unsafe void Evaluate(int SpreadMax)
        {
            // The default SetOutputCount returns SpreadMax; subclasses can override it to use the
            // operand count instead.
            int count = SetOutputCount(SpreadMax, FPinInputList.Count);
            vOutput.SliceCount = count;
            if (count > 0)
            {
                double*[] inputs = new double*[FPinInputList.Count];
                int[] lengths = new int[FPinInputList.Count];
                // Each operand gives its own pointer and length, so ValueOperator receives spreads
                // of different sizes together with count.
                for (int k = 0; k < FPinInputList.Count; k++)
                    FPinInputList[k].GetValuePointer(out lengths[k], out inputs[k]);
                double* output;
                vOutput.GetValuePointer(out output);
                double threaded;
                vInThreaded.GetValue(0, out threaded);
                NativeOperations.ValueOperator(count, inputs, lengths, output, FFunction, threaded > 0.5);
            }
        }

        public virtual bool AutoEvaluate
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Override point for the output slice count; it receives the operand count too.
        /// </summary>
        protected virtual int SetOutputCount(int spreadMax, int inputCount)
        {
            return spreadMax; //simple case
        }

        /// <summary>
        /// Resizes the operand pins to count from the end of the list. Going from 3 to 5 creates
        /// Input 4 and Input 5; going from 5 to 2 deletes Input 5, 4 and 3 in that order. The
        /// enclosing ifs keep each do-while from running when no change is needed.
        /// </summary>
        private void SetInputs(int count)
        {
            //delete pins
            IValueFastIn PinInput = null;
            if (count < FPinInputList.Count)
            {
                do
                {
                    FHost.DeletePin(FPinInputList[FPinInputList.Count - 1]);
                    FPinInputList.RemoveAt(FPinInputList.Count - 1);
                } while (FPinInputList.Count > count);
            }

            //create pins
            if (count > FPinInputList.Count)
            {
                do
                {
                    // The name is taken from the current list size, so numbering stays contiguous.
                    int PinNum = FPinInputList.Count + 1;
                    FHost.CreateValueFastInput("Input " + PinNum,
                                              1,
                                              null,
                                              TSliceMode.Dynamic,
                                              TPinVisibility.True,
                                              out PinInput);
                    PinInput.SetSubType(Double.MinValue, Double.MaxValue, 0.01, 0, false, false, false);
                    FPinInputList.Add(PinInput);
                } while (FPinInputList.Count < count);
            }
        }
    }
}
