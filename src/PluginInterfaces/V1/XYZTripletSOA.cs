/*
 * Three-component version of the SOA pins: XYZSOAInputPin and XYZSOAOutputPin each own one zeroed,
 * natively allocated XYZTripletSOA that describes three vvvv value pins as raw double pointers
 * with slice counts. Input GetData rereads each component's pointer and count, which may differ.
 * Output GetData(count) resizes all three pins to count and records that same count three times.
 * Both return the same struct on every call, so a pointer from an earlier call sees the newest
 * values.
 */
using System.ComponentModel.Composition;
using System.Runtime.InteropServices;
using VVVV.PluginInterfaces.V1;

namespace VVVV.PluginInterfaces.V1
{
    /// <summary>
    /// Each component's doubles and its slice count, by which a shorter input wraps.
    /// </summary>
    public unsafe struct XYZTripletSOA
    {
        public double* X;
        public int CountX;
        public double* Y;
        public int CountY;
        public double* Z;
        public int CountZ;
    }

    internal unsafe class XYZSOAInputPin
    {
        private IPluginHost FHost;

        private IValueFastIn vInX;
        private IValueFastIn vInY;
        private IValueFastIn vInZ;
        
        private XYZTripletSOA* data;

        /// <summary>
        /// Each component gets its own default value, unlike the XY input pin, which uses 0 for
        /// both.
        /// </summary>
        public XYZSOAInputPin(IPluginHost host, string nameX, string nameY, string nameZ, double defaultX, double defaultY, double defaultZ)
        {
            FHost = host;
            FHost.CreateValueFastInput(nameX, 1, null, TSliceMode.Dynamic, TPinVisibility.True, out vInX);
            vInX.SetSubType(double.MinValue, double.MaxValue, 0.01, defaultX, false, false, false);
            FHost.CreateValueFastInput(nameY, 1, null, TSliceMode.Dynamic, TPinVisibility.True, out vInY);
            vInY.SetSubType(double.MinValue, double.MaxValue, 0.01, defaultY, false, false, false);
            FHost.CreateValueFastInput(nameZ, 1, null, TSliceMode.Dynamic, TPinVisibility.True, out vInZ);
            vInZ.SetSubType(double.MinValue, double.MaxValue, 0.01, defaultZ, false, false, false);
            data = (XYZTripletSOA*)NativeMemory.AllocZeroed((nuint)sizeof(XYZTripletSOA));
        }

        ~XYZSOAInputPin()
        {
            // The struct is freed only when the pin object is finalized, so pointers handed out
            // earlier must not be used after that.
            NativeMemory.Free(data);
        }

        public XYZTripletSOA* GetData()
        {
            vInX.GetValuePointer(out data->CountX, out data->X);
            vInY.GetValuePointer(out data->CountY, out data->Y);
            vInZ.GetValuePointer(out data->CountZ, out data->Z);
            return data;
        }
    }

    public unsafe class XYZSOAOutputPin
    {
        private IPluginHost FHost;


        private IValueOut vOutX;
        private IValueOut vOutY;
        private IValueOut vOutZ;
        private XYZTripletSOA* data;

        /// <summary>
        /// Names the outputs X, Y and Z when the caller gives no names.
        /// </summary>
        public XYZSOAOutputPin(IPluginHost host) : this(host, "X", "Y", "Z")
        {
        }

        public XYZSOAOutputPin(IPluginHost host, string nameX, string nameY, string nameZ)
        {
            FHost = host;
            FHost.CreateValueOutput(nameX, 1, null, TSliceMode.Dynamic, TPinVisibility.True, out vOutX);
            vOutX.SetSubType(double.MinValue, double.MaxValue, 0.01, 0, false, false, false);
            FHost.CreateValueOutput(nameY, 1, null, TSliceMode.Dynamic, TPinVisibility.True, out vOutY);
            vOutY.SetSubType(double.MinValue, double.MaxValue, 0.01, 0, false, false, false);
            FHost.CreateValueOutput(nameZ, 1, null, TSliceMode.Dynamic, TPinVisibility.True, out vOutZ);
            vOutZ.SetSubType(double.MinValue, double.MaxValue, 0.01, 0, false, false, false);
            data = (XYZTripletSOA*)NativeMemory.AllocZeroed((nuint)sizeof(XYZTripletSOA));
        }

        ~XYZSOAOutputPin()
        {
            NativeMemory.Free(data);
        }

        public XYZTripletSOA* GetData(int count)
        {
            // Resizing comes before the pointer fetch so the pointers match count; with count 3,
            // each of X, Y and Z ends with three slices, and CountX, CountY and CountZ are all 3.
            vOutX.SliceCount = count;
            vOutY.SliceCount = count;
            vOutZ.SliceCount = count;
            vOutX.GetValuePointer(out data->X);
            vOutY.GetValuePointer(out data->Y);
            vOutZ.GetValuePointer(out data->Z);
            data->CountX = count;
            data->CountY = count;
            data->CountZ = count;
            return data;
        }
    }
}
