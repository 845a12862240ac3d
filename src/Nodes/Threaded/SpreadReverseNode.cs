/*
 * Plugin node that passes one value spread to NativeOperations.SpreadReverse. Unlike the other
 * nodes shown, Evaluate ignores SpreadMax and sizes the output to the input's own slice count. It
 * then hands the input pointer, the output pointer and the Threaded option to the native routine.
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
    public class SpreadReverseNode : IPlugin
    {
         
        /// <summary>
        /// Host registration data. Namespace and Class are taken from the declaring type of this
        /// getter on the current stack frame.
        /// </summary>
        static public IPluginInfo PluginInfo
            {
                get
                {
                    var pluginInfo = new PluginInfo();

                    //category (help graph)
                    pluginInfo.Name = "Reverse";
                    pluginInfo.Category = "Spreads";
                    pluginInfo.Version = "Threaded";
                    pluginInfo.Help = "Threaded version of Reverse (Spreads)";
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
        private IValueFastIn vInput;
        private OperationOptionsInputPin vOpt;
        private IValueOut vOutput;
        #endregion fields & pins

        public SpreadReverseNode()
        { 
        
        }

  

        public virtual void SetPluginHost(IPluginHost Host)
        {
            //pass host and create input and output pins
            this.FHost = Host;

            // Single-dimension fast input, so the native routine sees one double per slice.
            Host.CreateValueFastInput("Input",
                                  1,
                                  null,
                                  TSliceMode.Dynamic,
                                  TPinVisibility.True,
                                  out vInput);
            vInput.SetSubType(double.MinValue, double.MaxValue, 0.01, 0.0, false, false, false);

            // Only the Threaded toggle is created, because SSE support is passed as false.
            vOpt = new OperationOptionsInputPin(Host, false);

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

            int sliceCount;
            double* outVals, inBegin;
            // The input is read first because the output size comes from its slice count: for
            // example, an input of 3 slices gives an output of 3 slices, whatever SpreadMax is.
            vInput.GetValuePointer(out sliceCount, out inBegin);
            vOutput.SliceCount = sliceCount;
            // An empty input leaves the output at zero slices and skips the native call.
            if (sliceCount > 0)
            {
                // The pointer is taken after SliceCount is set, so the buffer holds sliceCount
                // values.
                vOutput.GetValuePointer(out outVals);
                NativeOperations.SpreadReverse(sliceCount, inBegin, outVals, vOpt.IsThreaded());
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
