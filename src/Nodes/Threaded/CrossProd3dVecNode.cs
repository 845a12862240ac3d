/*
 * Plugin node that takes two spreads of 3d vectors and passes them to
 * NativeOperations.CrossProduct3d. SetPluginHost creates two three-component fast inputs
 * defaulting to (1, 0, 0), an options pin with only the Threaded toggle, and a three-component
 * output. Evaluate sizes the output to SpreadMax, then hands raw pointers and the slice counts of
 * both inputs, plus the output pointer, to the native routine.
 */
namespace VVVV.Nodes.Threaded
{
    #region usings
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics;
    using VVVV.PluginInterfaces.V1;
    using VVVV.Nodes;
    #endregion usings
    public class CrossProd3dVecNode : IPlugin
    {
            /// <summary>
            /// The host lists the node as * in the 3d Cross category. Namespace and Class are
            /// derived from the declaring type of this getter through stack frame 0.
            /// </summary>
            static public IPluginInfo PluginInfo
            {
                get
                {
                    var pluginInfo = new PluginInfo();

                    //category (help graph)
                    pluginInfo.Name = "*";
                    pluginInfo.Category = "3d Cross";
                    pluginInfo.Version = "Threaded";
                    pluginInfo.Help = "Threaded Version of 3d cross product";
                    pluginInfo.Bugs = "";
                    pluginInfo.Credits = "";
                    pluginInfo.Warnings = "";

                    //leave below as is
                    System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);
                    System.Diagnostics.StackFrame sf = st.GetFrame(0);
                    System.Reflection.MethodBase method = sf.GetMethod();
                    pluginInfo.Namespace = method.DeclaringType.Namespace;
                    pluginInfo.Class = method.DeclaringType.Name;
                    //end

                    pluginInfo.Author = "prinodor";
                    pluginInfo.Tags = "garletra";

                    return pluginInfo;
                }


        }
        #region fields & pins
        private IPluginHost FHost;
        private IValueFastIn vInput1;
        private IValueFastIn vInput2;
        private OperationOptionsInputPin vOpt;
        private IValueOut vOutput;
        #endregion fields & pins

        public CrossProd3dVecNode()
        {
        }

  

        public virtual void SetPluginHost(IPluginHost Host)
        {
            //pass host and create input and output pins
            FHost = Host;

            // Dimension 3 groups the values into x, y, z vectors; SetSubType3D below gives the pin
            // the default (1, 0, 0).
            Host.CreateValueFastInput("Input 1",
                                  3,
                                  null,
                                  TSliceMode.Dynamic,
                                  TPinVisibility.True,
                                  out vInput1);
            vInput1.SetSubType3D(double.MinValue, double.MaxValue, 0.01, 1.0, 0.0, 0.0, false, false, false);

            FHost.CreateValueFastInput("Input 2",
                                  3,
                                  null,
                                  TSliceMode.Dynamic,
                                  TPinVisibility.True,
                                  out vInput2);
            vInput2.SetSubType3D(double.MinValue, double.MaxValue, 0.01, 1.0, 0.0, 0.0, false, false, false);

            // Passing false gives only the Threaded toggle, with no SSE pin.
            vOpt = new OperationOptionsInputPin(Host, false);

            FHost.CreateValueOutput("Output",
                                  3,
                                  null,
                                  TSliceMode.Dynamic,
                                  TPinVisibility.True,
                                  out vOutput);
            // The output is three-dimensional like the inputs, defaulting to (0, 0, 0).
            vOutput.SetSubType3D(double.MinValue, double.MaxValue, 0.01, 0.0, 0.0, 0.0, false, false, false);

        }

        public virtual void Configurate(IPluginConfig Input)
        {
            //called when ConfigPin is connected
            //do nothing for now
        }

        //called when data for any output pin is requested
        public unsafe virtual void Evaluate(int SpreadMax)
        {
            // The output is sized to SpreadMax before its pointer is taken, so the buffer matches
            // what the native call writes. With zero slices, the output is emptied and the native
            // call is skipped.
            vOutput.SliceCount = SpreadMax;
            if (SpreadMax > 0)
            {
                double* data1, data2, outVals;
                int sliceCount2, sliceCount1; 

                // Each input passes its own slice count, so CrossProduct3d receives both spread
                // sizes, which can differ from each other and from SpreadMax.
                vInput1.GetValuePointer(out sliceCount1, out data1);
                vInput2.GetValuePointer(out sliceCount2, out data2);
                vOutput.GetValuePointer(out outVals);

                // The threaded flag is read fresh on every evaluation, so toggling it takes effect
                // on the next frame.
                NativeOperations.CrossProduct3d(SpreadMax, data1, sliceCount1, data2, sliceCount2, outVals, vOpt.IsThreaded());
            }

        }

        //return false to disable auto evaluation

        public virtual bool AutoEvaluate
        {
            get
            {
                return false;
            }
        }

    }
}
