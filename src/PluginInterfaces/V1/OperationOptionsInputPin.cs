/*
 * Creates and reads the inspector-only option pins shared by the threaded nodes. The Threaded
 * toggle is always created; the SSE toggle is created only when the constructor is told SSE is
 * supported. Both getters read slice 0 and treat values above 0.5 as on.
 */
using System;
using VVVV.PluginInterfaces.V1;

namespace VVVV.PluginInterfaces.V1
{
    public class OperationOptionsInputPin
    {
        private IPluginHost FHost;
        private IValueIn vInThreaded;
        private IValueIn vInSSE;
        /// <summary>
        /// Remembers whether the SSE pin was created, so IsSSE knows whether vInSSE exists.
        /// </summary>
        private bool sse;
        public OperationOptionsInputPin(IPluginHost host, bool ssesupport)
        {
            FHost = host;
            sse = ssesupport;

            host.CreateValueInput("Threaded",
                                  1,
                                  null,
                                  TSliceMode.Single,
                                  TPinVisibility.OnlyInspector,
                                  out vInThreaded);

            vInThreaded.SetSubType(0.0, 1.0, 1.0, 0.0, false, true, false);

            if (ssesupport) {
            FHost.CreateValueInput("SSE",
                                  1,
                                  null,
                                  TSliceMode.Single,
                                  TPinVisibility.OnlyInspector,
                                  out vInSSE);

            vInSSE.SetSubType(0.0, 1.0, 1.0, 0.0, false, true, false);
           }
        }

        public bool IsSSE()
        {
            // Returns false without reading vInSSE when SSE support was off, because that pin is
            // never created in that case.
            if (!sse) return false;
            double val;
            vInSSE.GetValue(0, out val);
            return val > 0.5;
        }

        public bool IsThreaded()
        {
            double val;
            vInThreaded.GetValue(0, out val);
            // For example, 1 gives true and 0 gives false; the 0.5 threshold separates the two
            // toggle states.
            return val > 0.5;
        }
    }
}
