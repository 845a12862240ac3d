/*
 * Plugin node that takes two spreads of 3d vectors and passes them to
 * NativeOperations.DotProduct3d. SetPluginHost creates two three-component fast inputs defaulting
 * to (1, 0, 0), an options pin with only the Threaded toggle, and a one-component output. Evaluate
 * sizes the output to SpreadMax and passes raw pointers and per-input slice counts to the native
 * routine.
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
    public class Dot3dVecNode : IPlugin
    {
            /// <summary>
            /// The host lists the node as * in the 3d Dot category. Namespace and Class come from
            /// the declaring type of this getter on stack frame 0.
            /// </summary>
            static public IPluginInfo PluginInfo
            {
                get
                {
                    var pluginInfo = new PluginInfo();

                    //category (help graph)
                    pluginInfo.Name = "*";
                    pluginInfo.Category = "3d Dot";
                    pluginInfo.Version = "Threaded";
                    pluginInfo.Help = "Threaded Version of 3d dot product";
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

        public Dot3dVecNode()
        {
        }

  

        public virtual void SetPluginHost(IPluginHost Host)
        {
            //pass host and create input and output pins
            FHost = Host;

            // Dimension 3 makes each slice an x, y, z vector; the default set below is (1, 0, 0).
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

            // Options pin without SSE, so only the Threaded toggle exists.
            vOpt = new OperationOptionsInputPin(Host, false);

            // The output has dimension 1: one value per slice, unlike the three-component inputs.
            FHost.CreateValueOutput("Output",
                                  1,
                                  null,
                                  TSliceMode.Dynamic,
                                  TPinVisibility.True,
                                  out vOutput);
            vOutput.SetSubType(double.MinValue, double.MaxValue, 0.01, 0.0, false, false, false);

        }

        public virtual void Configurate(IPluginConfig Input)
        {
            //called when ConfigPin is connected
            //do nothing for now
        }

        //called when data for any output pin is requested
        public unsafe virtual void Evaluate(int SpreadMax)
        {
            // Set before the output pointer is fetched so the buffer holds SpreadMax values. When
            // SpreadMax is 0, the output is emptied and nothing is computed.
            vOutput.SliceCount = SpreadMax;
            if (SpreadMax > 0)
            {
                double* data1, data2, outVals;
                int sliceCount2, sliceCount1; 

                // Each input reports its own slice count, and both counts go to DotProduct3d
                // alongside SpreadMax, because the two spreads need not be the same length.
                vInput1.GetValuePointer(out sliceCount1, out data1);
                vInput2.GetValuePointer(out sliceCount2, out data2);
                vOutput.GetValuePointer(out outVals);

                // The threaded choice is read on each evaluation from the options pin.
                NativeOperations.DotProduct3d(SpreadMax, data1, sliceCount1, data2, sliceCount2, outVals, vOpt.IsThreaded());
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
