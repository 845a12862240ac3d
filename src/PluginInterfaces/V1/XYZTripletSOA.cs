using System.ComponentModel.Composition;
using VVVV.Hosting.Utils;
using VVVV.PluginInterfaces.V1;
using VVVV.PluginInterfaces.V2;
using VVVV.PluginInterfaces.V2.EX9;
using VVVV.Utils.VColor;
using VVVV.Utils.VMath;

namespace VVVV.PluginInterfaces.V1
{
    /// <summary>
    /// Input wrapper for three X/Y/Z value pins behind one XYZTripletSOA pointer.
    /// </summary>
    internal unsafe class XYZSOAInputPin
    {
        private IPluginHost FHost;

        private IValueFastIn vInX;
        private IValueFastIn vInY;
        private IValueFastIn vInZ;
        
        /// <summary>
        /// Points at the XYZ data handed to native code; it must stay valid for the whole evaluate
        /// call.
        /// </summary>
        private XYZTripletSOA* data;
    }

    /// <summary>
    /// Output wrapper whose buffer Polar3dNode sizes before filling its three pins.
    /// </summary>
    public unsafe class XYZSOAOutputPin
    {
        private IPluginHost FHost;


        private IValueOut vOutX;
        private IValueOut vOutY;
        private IValueOut vOutZ;
        private XYZTripletSOA* data;
    }
}
