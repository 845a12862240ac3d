/*
 * Pairs two vvvv value pins, X and Y, with one natively allocated XYTripletSOA that exposes their
 * buffers as raw double pointers plus slice counts. The input pin refreshes the pointers and the
 * per-component counts on each GetData, so X and Y may differ in length. The output pin takes a
 * count, resizes both pins to it and reports that count for each component. Each pin returns the
 * same struct on every call, overwriting what an earlier call filled in.
 */
using System.ComponentModel.Composition;
using System.Runtime.InteropServices;
using VVVV.PluginInterfaces.V1;



namespace VVVV.PluginInterfaces.V1 
{
    /// <summary>
    /// Each component's doubles and its slice count, by which a shorter input wraps.
    /// </summary>
    public unsafe struct XYTripletSOA
    {
        public double* X;
        public int CountX;
        public double* Y;
        public int CountY;
    }

    public unsafe class XYSOAInputPin
    {                
        private IPluginHost FHost;
        
        private IValueFastIn vInX;
        private IValueFastIn vInY;        
        private XYTripletSOA* data;

        public XYSOAInputPin(IPluginHost host, string nameX, string nameY)
        {
            FHost = host;
            FHost.CreateValueFastInput(nameX, 1, null, TSliceMode.Dynamic, TPinVisibility.True, out vInX);
            vInX.SetSubType(double.MinValue, double.MaxValue, 0.01, 0, false, false, false);
            FHost.CreateValueFastInput(nameY, 1, null, TSliceMode.Dynamic, TPinVisibility.True, out vInY);
            vInY.SetSubType(double.MinValue, double.MaxValue, 0.01, 0, false, false, false);
            // Zeroed so the pointers are null and the counts zero until the first GetData; the
            // struct belongs to this pin.
            data = (XYTripletSOA*)NativeMemory.AllocZeroed((nuint)sizeof(XYTripletSOA));
        }

        ~XYSOAInputPin()
        {
            // The native struct is released only here, when the pin is finalized.
            NativeMemory.Free(data);
        }

        public XYTripletSOA* GetData()
        {
            // Pointer and count are reread on every call because the host can change them between
            // evaluations.
            vInX.GetValuePointer(out data->CountX, out data->X);
            vInY.GetValuePointer(out data->CountY, out data->Y);
            return data;
        }
    }

    
    public unsafe class XYSOAOutputPin
    {        
        private IPluginHost FHost;
           
        private IValueOut vOutX;
        private IValueOut vOutY;
        private XYTripletSOA* data;

        public XYSOAOutputPin(IPluginHost host, string nameX, string nameY)
        {
            FHost = host;
            FHost.CreateValueOutput(nameX, 1, null, TSliceMode.Dynamic, TPinVisibility.True, out vOutX);
            vOutX.SetSubType(double.MinValue, double.MaxValue, 0.01, 0, false, false, false);
            FHost.CreateValueOutput(nameY, 1, null, TSliceMode.Dynamic, TPinVisibility.True, out vOutY);
            vOutY.SetSubType(double.MinValue, double.MaxValue, 0.01, 0, false, false, false);
            data = (XYTripletSOA*)NativeMemory.AllocZeroed((nuint)sizeof(XYTripletSOA));
        }

        ~XYSOAOutputPin()
        {
            NativeMemory.Free(data);
        }

        public XYTripletSOA* GetData(int count)
        {
            // Slice counts are set before the pointers are fetched, so the pointers are taken from
            // the resized pins.
            vOutX.SliceCount = count;
            vOutY.SliceCount = count;
            vOutX.GetValuePointer(out data->X);
            vOutY.GetValuePointer(out data->Y);
            data->CountX = count;
            data->CountY = count;
            return data;
        }
    }
}
