/*
 * Base class for plugin nodes that combine two or more complex spreads. Each operand arrives as a
 * separate real pin and imaginary pin, and the subclass picks one binary Complex function.
 * SetPluginHost first has the subclass set that function. It then builds the operand pins, either
 * from the inspector-only Input Count config or from a fixed default, and adds a Threaded toggle
 * plus real and imaginary outputs. Configurate resizes the operand pins when the count changes.
 * Evaluate gathers raw pointers to every operand spread and hands them, with the function and the
 * threaded flag, to NativeOperations.ComplexOperator, which fills both outputs.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using VVVV.PluginInterfaces.V1;

namespace VVVV.Nodes

{
    public abstract class AbstractComplexOperation
    {
        #region fields & pins
        protected IPluginHost FHost;
        protected IValueConfig vCfgInputCount;
        /// <summary>
        /// Real and imaginary operand pins are kept in step: index k in both lists is operand k.
        /// SetInputs always adds and removes them in pairs, and Evaluate relies on that when it
        /// reads both lists with the same index.
        /// </summary>
        protected List<IValueFastIn> FPinInputListReal = new List<IValueFastIn>();
        protected List<IValueFastIn> FPinInputListImag = new List<IValueFastIn>();
        protected IValueIn vInThreaded;
        protected IValueOut vOutReal;
        protected IValueOut vOutImag;
        /// <summary>
        /// The binary operation applied across the operands. The subclass assigns it in SetFunction
        /// before any pin exists, and it is passed unchanged into ComplexOperator.
        /// </summary>
        protected Func<Complex, Complex, Complex> FFunction;
        #endregion fields & pins


        /// <summary>
        /// Subclass hook that must assign FFunction; it runs once at the start of SetPluginHost.
        /// </summary>
        protected abstract void SetFunction();
        /// <summary>
        /// True gives the node a user-set operand count through a config pin; false fixes the count
        /// at DefaultInputCount.
        /// </summary>
        protected abstract bool AreInputsDynamic();
        protected abstract int DefaultInputCount();

        public virtual void SetPluginHost(IPluginHost Host)
        {
            //pass host and create input and output pins
            FHost = Host;

            // Done first so FFunction is set before the host can evaluate the node.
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
                // Calling Configurate directly builds the first operand pins from the config value
                // (default 2) instead of waiting for the user to change it.
                Configurate(vCfgInputCount);
            }

            else
            {
                // A fixed operand count skips the config pin entirely, so vCfgInputCount stays
                // null for such nodes.
                SetInputs(DefaultInputCount());
            }

            FHost.CreateValueInput("Threaded",
                                  1,
                                  null,
                                  TSliceMode.Single,
                                  TPinVisibility.OnlyInspector,
                                  out vInThreaded);
            vInThreaded.SetSubType(double.MinValue, double.MaxValue, 1, 0, false, true, false);
            // A high Order value places this pin after the operand pins.
            vInThreaded.Order = 1000;




            FHost.CreateValueOutput("Output Real",
                                   1,
                                   null,
                                   TSliceMode.Dynamic,
                                   TPinVisibility.True,
                                   out vOutReal);
            vOutReal.SetSubType(double.MinValue, double.MaxValue, 0.01, 0, false, false, false);

            FHost.CreateValueOutput("Output Imaginary",
                                   1,
                                   null,
                                   TSliceMode.Dynamic,
                                   TPinVisibility.True,
                                   out vOutImag);
            vOutImag.SetSubType(double.MinValue, double.MaxValue, 0.01, 0, false, false, false);
        }

        public virtual void Configurate(IPluginConfig Input)
        {

            //called when ConfigPin is connected
            if (AreInputsDynamic())
            {
                // Other config pins are ignored; only the count pin triggers a rebuild of the
                // operand pins.
                if (Input == vCfgInputCount)
                {
                    double InputVal;

                    vCfgInputCount.GetValue(0, out InputVal);
                    InputVal = Math.Max(InputVal, 2); //at least 2 operands
                    // Convert.ToInt32 rounds to nearest with ties to even, so 3.4 gives 3 operands
                    // and 2.5 gives 2.
                    SetInputs(Convert.ToInt32(InputVal));
                }

            }
        }

        public virtual unsafe void Evaluate(int SpreadMax)
        {
            // The slice count comes from SetOutputCount, which by default returns SpreadMax; a
            // subclass can derive it from the operand count instead.
            int count = SetOutputCount(SpreadMax, FPinInputListReal.Count);
            // Both output slice counts are set before the output pointers are fetched, so the
            // buffers are sized to count.
            vOutReal.SliceCount = count;
            vOutImag.SliceCount = count;
            if (count > 0)
            {
                int pairs = FPinInputListReal.Count;
                double*[] real = new double*[pairs], imaginary = new double*[pairs];
                int[] realLengths = new int[pairs], imaginaryLengths = new int[pairs];
                // Each operand contributes a real pointer and an imaginary pointer, each with its
                // own length, so the real and imaginary spreads of one operand may differ in size.
                for (int k = 0; k < pairs; k++)
                {
                    FPinInputListReal[k].GetValuePointer(out realLengths[k], out real[k]);
                    FPinInputListImag[k].GetValuePointer(out imaginaryLengths[k], out imaginary[k]);
                }
                double* outReal, outImag;
                vOutReal.GetValuePointer(out outReal);
                vOutImag.GetValuePointer(out outImag);
                double threaded;
                // The Threaded pin counts as on when its value is above 0.5.
                vInThreaded.GetValue(0, out threaded);
                NativeOperations.ComplexOperator(count, real, realLengths, imaginary, imaginaryLengths, outReal, outImag, FFunction, threaded > 0.5);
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
        /// Override point for the output size. It also receives the operand count so derived nodes
        /// can base the size on it.
        /// </summary>
        protected virtual int SetOutputCount(int spreadMax, int inputCount)
        {
            return spreadMax; //simple case
        }

        /// <summary>
        /// Grows or shrinks the operand pins to count, always working at the end of the lists.
        /// Going from 4 to 2 deletes pair 4, then pair 3. Going from 2 to 4 creates Input Real 3
        /// and Input Imaginary 3, then pair 4. The outer ifs stop each do-while body from running
        /// once when no change is needed.
        /// </summary>
        private void SetInputs(int count)
        {
            //delete pins
            IValueFastIn PinInputReal = null;
            IValueFastIn PinInputImag = null;
            if (count < FPinInputListReal.Count)
            {
                do
                {
                    FHost.DeletePin(FPinInputListReal[FPinInputListReal.Count - 1]);
                    FPinInputListReal.RemoveAt(FPinInputListReal.Count - 1);

                    FHost.DeletePin(FPinInputListImag[FPinInputListImag.Count - 1]);
                    FPinInputListImag.RemoveAt(FPinInputListImag.Count - 1);

                } while (FPinInputListReal.Count > count);
            }

            //create pins
            if (count > FPinInputListReal.Count)
            {
                do
                {
                    // Numbering follows the list size, so pin names stay contiguous after earlier
                    // deletions.
                    int PinNum = FPinInputListReal.Count + 1;
                    FHost.CreateValueFastInput("Input Real " + PinNum,
                                              1,
                                              null,
                                              TSliceMode.Dynamic,
                                              TPinVisibility.True,
                                              out PinInputReal);
                    PinInputReal.SetSubType(double.MinValue, double.MaxValue, 0.01, 0, false, false, false);
                    FPinInputListReal.Add(PinInputReal);

                    FHost.CreateValueFastInput("Input Imaginary " + PinNum,
                                              1,
                                              null,
                                              TSliceMode.Dynamic,
                                              TPinVisibility.True,
                                              out PinInputImag);
                    PinInputImag.SetSubType(double.MinValue, double.MaxValue, 0.01, 0, false, false, false);
                    FPinInputListImag.Add(PinInputImag);
                } while (FPinInputListReal.Count < count);
            }
        }
    }
}
