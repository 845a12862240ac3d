/*
 * Plugin node that normalizes a spread of 3d vectors. It reads X, Y and Z as separate spreads and
 * writes X, Y and Z outputs plus a Length spread. SetPluginHost creates the pins. Evaluate
 * requests output buffers for SpreadMax slices, then hands the input data, both outputs and the
 * Threaded option to NativeOperations.Normalize3d.
 */
namespace VVVV.Nodes.Aligned
{
    #region usings
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics;
    using VVVV.PluginInterfaces.V1;
    using VVVV.Nodes;
    #endregion usings
    public class Normalize3dNode : IPlugin
    {

        /// <summary>
        /// Static registration data read by the host. Name, Category and Version identify the node.
        /// Namespace and Class are filled from the declaring type of this getter, found through
        /// stack frame 0, so they follow the class if it is moved or renamed.
        /// </summary>
        static public IPluginInfo PluginInfo
            {
                get
                {
                    var pluginInfo = new PluginInfo();

                    //category (help graph)
                    pluginInfo.Name = "Normalize";
                    pluginInfo.Category = "3d";
                    pluginInfo.Version = "Threaded";
                    pluginInfo.Help = "Threaded version of Normalize (3d)";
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
        private XYZSOAInputPin vIn;
        private XYZSOAOutputPin vOut;
        private IValueOut vOutLen;
        private OperationOptionsInputPin vOpt;
        #endregion fields & pins

        public Normalize3dNode()
        {
        }

  

        public virtual void SetPluginHost(IPluginHost Host)
        {
            //pass host and create input and output pins
            FHost = Host;

            vIn = new XYZSOAInputPin(Host, "X", "Y", "Z", 0.0, 0.0, 1.0);
            // Passing false means only the Threaded toggle is created, with no SSE pin.
            vOpt = new OperationOptionsInputPin(Host, false);
            vOut = new XYZSOAOutputPin(this.FHost, "X", "Y", "Z");
            FHost.CreateValueOutput("Length",
                                    1,
                                    null,
                                    TSliceMode.Dynamic,
                                    TPinVisibility.True,
                                    out vOutLen);
            vOutLen.SetSubType(Double.MinValue, Double.MaxValue, 0.01, 0, false, false, false);
        }

        public virtual void Configurate(IPluginConfig Input)
        {
            //called when ConfigPin is connected
            //do nothing for now
        }

        //called when data for any output pin is requested
        public unsafe virtual void Evaluate(int SpreadMax)
        {
            unsafe
            {
                // Output buffers are requested for SpreadMax slices ahead of the zero check, and
                // Length is sized the same way, so both outputs follow SpreadMax even when it is
                // 0.
                var outData = vOut.GetData(SpreadMax);
                vOutLen.SliceCount = SpreadMax;
                if (SpreadMax > 0)
                {

                    var inputData = vIn.GetData();
                    double* outDataL;
                    vOutLen.GetValuePointer(out outDataL);

 
                    // Length receives one value per slice through outDataL, separate from the
                    // three vector outputs.
                    NativeOperations.Normalize3d(SpreadMax, inputData, outData, outDataL, vOpt.IsThreaded());
                }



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
