using System;
using VVVV.PluginInterfaces.V1;

namespace VVVV.Nodes
{
    /// <summary>
    /// More of the nodes' computing calls, under the same rules as NativeOperations.
    /// </summary>
    public static unsafe class Module1
    {
        /// <summary>
        /// Polar (3d): X, Y, Z in; Pitch, Yaw and Length out, the angles in cycles.
        /// </summary>
        public static void ro(int count, XYZTripletSOA* input, XYZTripletSOA* output, bool threaded)
        {
            NativeOperations.Loop(count, threaded, i =>
            {
                double x = input->X[i % input->CountX], y = input->Y[i % input->CountY], z = input->Z[i % input->CountZ];
                double length = Math.Sqrt(x * x + y * y + z * z);
                output->X[i] = length == 0 ? 0 : Math.Asin(y / length) / (2 * Math.PI);
                output->Y[i] = length == 0 ? 0 : z == 0 ? (x > 0 ? -0.25 : 0.25) : Math.Atan2(-x, -z) / (2 * Math.PI);
                output->Z[i] = length;
            });
        }

        /// <summary>
        /// Normalize (3d): each vector scaled to length 1, and its length.
        /// </summary>
        public static void rq(int count, XYZTripletSOA* input, XYZTripletSOA* output, double* outputLength, bool threaded)
        {
            NativeOperations.Loop(count, threaded, i =>
            {
                double x = input->X[i % input->CountX], y = input->Y[i % input->CountY], z = input->Z[i % input->CountZ];
                outputLength[i] = NativeOperations.Normalize(ref x, ref y, ref z);
                output->X[i] = x;
                output->Y[i] = y;
                output->Z[i] = z;
            });
        }

        /// <summary>
        /// Cross product of two spreads of 3d vectors, each wrapped by its own slice count.
        /// </summary>
        public static void rs(int count, double* input1, int count1, double* input2, int count2, double* output, bool threaded)
        {
            NativeOperations.Loop(count, threaded, i =>
            {
                double* a = input1 + i % count1 * 3;
                double* b = input2 + i % count2 * 3;
                output[i * 3] = a[1] * b[2] - a[2] * b[1];
                output[i * 3 + 1] = a[2] * b[0] - a[0] * b[2];
                output[i * 3 + 2] = a[0] * b[1] - a[1] * b[0];
            });
        }

        /// <summary>
        /// Dot product of two spreads of 3d vectors, each wrapped by its own slice count.
        /// </summary>
        public static void rt(int count, double* input1, int count1, double* input2, int count2, double* output, bool threaded)
        {
            NativeOperations.Loop(count, threaded, i =>
            {
                double* a = input1 + i % count1 * 3;
                double* b = input2 + i % count2 * 3;
                output[i] = a[0] * b[0] + a[1] * b[1] + a[2] * b[2];
            });
        }

        /// <summary>
        /// Reverse (Spreads): the count slices of the input in reverse order.
        /// </summary>
        public static void ot(int count, double* input, double* output, bool threaded)
        {
            NativeOperations.Loop(count, threaded, i => output[i] = input[count - 1 - i]);
        }
    }
}
