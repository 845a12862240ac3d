using System.ComponentModel.Composition;
using VVVV.PluginInterfaces.V1;
using VVVV.PluginInterfaces.V2;
using VVVV.Utils.VColor;
using VVVV.Utils.VMath;


using VVVV.Hosting.Utils;

namespace VVVV.PluginInterfaces.V1 
{
    /// <summary>
    /// Input pin wrapper pairing X and Y value pins with one pointer to their joint XYTripletSOA
    /// data.
    /// </summary>
    public unsafe class XYSOAInputPin
    {                
        private IPluginHost FHost;
        
        private IValueFastIn vInX;
        private IValueFastIn vInY;        
        private XYTripletSOA* data;
    }

    
    /// <summary>
    /// Output pin wrapper writing XYTripletSOA data out through separate X and Y pins.
    /// </summary>
    public unsafe class XYSOAOutputPin
    {        
        private IPluginHost FHost;
           
        private IValueOut vOutX;
        private IValueOut vOutY;
        private XYTripletSOA* data;
    }
}
