/*
 * Static computing routines that the node classes call with raw pointers into their pins' buffers,
 * so each output must already hold every slice written and must not move during the call. Each
 * public routine hands a per-slice lambda to Loop, which runs it in order or through Parallel.For.
 * Each call writes only its own slice i, so threaded and plain runs give the same values. The
 * value operators reduce a slice's operands with a ValueOperation built from Fold (a left fold) or
 * Chain (a pairwise test), and the complex operator folds with a Func over Complex. Angles in the
 * 2d and 3d routines are in cycles, where 1 is a full turn, while ComplexArg gives radians.
 */
using System;
using System.Numerics;
using System.Threading.Tasks;
using VVVV.PluginInterfaces.V1;

namespace VVVV.Nodes
{
    /// <summary>
    /// Reduces one slice's operands, Input 1 first, to that slice's result.
    /// </summary>
    public delegate double ValueOperation(ReadOnlySpan<double> operands);

    /// <summary>
    /// The nodes' computing calls. Each computes slice i for every i below the count it is given,
    /// reads each input at i wrapped by that input's own slice count, and runs in parallel when its
    /// last argument is true.
    /// </summary>
    public static unsafe class NativeOperations
    {
        /// <summary>
        /// Runs body once for each index from 0 to count - 1, and for none when count is 0 or less.
        /// When threaded, the order of the calls and the thread of each call are not fixed, so body
        /// must write only slice i's outputs and keep no shared mutable state.
        /// </summary>
        internal static void Loop(int count, bool threaded, Action<int> body)
        {
            if (threaded)
            {
                Parallel.For(0, count, body);
            }
            else
            {
                for (int i = 0; i < count; i++) body(i);
            }
        }

        /// <summary>
        /// Scales the vector to length 1 in place and returns its old length; the zero vector stays zero.
        /// </summary>
        internal static double Normalize(ref double x, ref double y, ref double z)
        {
            double length = Math.Sqrt(x * x + y * y + z * z);
            // An exact zero length skips the divisions, which would give NaN from 0/0. For
            // example, (3,0,4) has length 5 and becomes (0.6,0,0.8).
            if (length > 0)
            {
                x /= length;
                y /= length;
                z /= length;
            }
            return length;
        }

        #region value operators
        /// <summary>
        /// inputs[k] is input k's buffer with lengths[k] slices. With counts 3,1,1 and count 3,
        /// slice 2 reads Input 1[2], Input 2[0] and Input 3[0]. A length of 0 throws
        /// DivideByZeroException unless count is 0, because then the body never runs.
        /// </summary>
        public static void ValueOperator(int count, double*[] inputs, int[] lengths, double* output, ValueOperation operation, bool threaded)
        {
            Loop(count, threaded, i =>
            {
                // The stackalloc sits inside the lambda, so each call, and so each thread, gets
                // its own operand buffer. It holds one entry per input, in input order, for Fold
                // or Chain.
                Span<double> operands = stackalloc double[inputs.Length];
                for (int k = 0; k < inputs.Length; k++) operands[k] = inputs[k][i % lengths[k]];
                output[i] = operation(operands);
            });
        }

        public static double ValueAdd(ReadOnlySpan<double> operands) { return Fold(operands, (a, b) => a + b); }

        /// <summary>
        /// This is a left fold, so 10, 1, 2 gives (10 - 1) - 2 = 7, not 10 - (1 - 2).
        /// </summary>
        public static double ValueSubtract(ReadOnlySpan<double> operands) { return Fold(operands, (a, b) => a - b); }

        public static double ValueMultiply(ReadOnlySpan<double> operands) { return Fold(operands, (a, b) => a * b); }

        /// <summary>
        /// Division keeps IEEE double results and nothing throws: 1/0 gives Infinity, -1/0 gives
        /// -Infinity and 0/0 gives NaN.
        /// </summary>
        public static double ValueDivide(ReadOnlySpan<double> operands) { return Fold(operands, (a, b) => a / b); }

        public static double ValueMax(ReadOnlySpan<double> operands) { return Fold(operands, Math.Max); }

        public static double ValueMin(ReadOnlySpan<double> operands) { return Fold(operands, Math.Min); }

        /// <summary>
        /// This is a floored modulo, so the result takes the divisor's sign, unlike C#'s %. For
        /// example, -1 mod 3 = -1 - 3*floor(-1/3) = 2, and 7 mod -3 = 7 - (-3)*(-3) = -2. A zero
        /// divisor gives NaN.
        /// </summary>
        public static double ValueMod(ReadOnlySpan<double> operands) { return Fold(operands, (a, b) => a - b * Math.Floor(a / b)); }

        /// <summary>
        /// A value of 0.5 or more counts as true. Each step yields 0 or 1, which is tested again
        /// against the next operand, so 0.4, 1 gives 0.
        /// </summary>
        public static double ValueAnd(ReadOnlySpan<double> operands) { return Fold(operands, (a, b) => a >= 0.5 && b >= 0.5 ? 1 : 0); }

        public static double ValueOr(ReadOnlySpan<double> operands) { return Fold(operands, (a, b) => a >= 0.5 || b >= 0.5 ? 1 : 0); }

        /// <summary>
        /// Comparisons chain rather than fold. For &gt;, 3, 2, 1 gives 1 because 3 &gt; 2 and 2
        /// &gt; 1, while 3, 2, 2 gives 0.
        /// </summary>
        public static double ValueGreaterThan(ReadOnlySpan<double> operands) { return Chain(operands, (a, b) => a > b); }

        public static double ValueGreaterThanEqual(ReadOnlySpan<double> operands) { return Chain(operands, (a, b) => a >= b); }

        public static double ValueLowerThan(ReadOnlySpan<double> operands) { return Chain(operands, (a, b) => a < b); }

        public static double ValueLowerThanEqual(ReadOnlySpan<double> operands) { return Chain(operands, (a, b) => a <= b); }

        /// <summary>
        /// The fold starts from the first operand, so a single operand comes back unchanged. An
        /// empty span throws IndexOutOfRangeException at operands[0].
        /// </summary>
        private static double Fold(ReadOnlySpan<double> operands, Func<double, double, double> step)
        {
            double result = operands[0];
            for (int k = 1; k < operands.Length; k++) result = step(result, operands[k]);
            return result;
        }

        /// <summary>
        /// 1 when the test holds for each operand and the next one, else 0.
        /// </summary>
        private static double Chain(ReadOnlySpan<double> operands, Func<double, double, bool> test)
        {
            // With fewer than two operands, no pair is tested and the result is 1.
            for (int k = 1; k < operands.Length; k++)
            {
                if (!test(operands[k - 1], operands[k])) return 0;
            }
            return 1;
        }

        /// <summary>
        /// Each of the three inputs wraps by its own length. The test is inclusive: 1.5 against 1
        /// with epsilon 0.5 gives 1. A NaN operand makes the comparison false, so the output is 0.
        /// </summary>
        public static void ValueEquals(int length1, double* input1, int length2, double* input2, int lengthEpsilon, double* epsilon, int count, double* output, double* outputInverse, bool threaded)
        {
            Loop(count, threaded, i =>
            {
                output[i] = Math.Abs(input1[i % length1] - input2[i % length2]) <= epsilon[i % lengthEpsilon] ? 1 : 0;
                // This reads back output[i], written just above in the same call, so the two
                // outputs are complementary in every slice.
                outputInverse[i] = 1 - output[i];
            });
        }
        #endregion value operators

        #region complex
        /// <summary>
        /// Operand k is real[k] with imaginary[k], each part wrapped by its own length, and
        /// imaginary needs at least as many arrays as real. For example, (1+2i)(3+4i) = -5+10i, and
        /// a third operand i turns that into -10-5i.
        /// </summary>
        public static void ComplexOperator(int count, double*[] real, int[] realLengths, double*[] imaginary, int[] imaginaryLengths, double* outputReal, double* outputImaginary, Func<Complex, Complex, Complex> operation, bool threaded)
        {
            Loop(count, threaded, i =>
            {
                Complex result = new Complex(real[0][i % realLengths[0]], imaginary[0][i % imaginaryLengths[0]]);
                for (int k = 1; k < real.Length; k++)
                {
                    result = operation(result, new Complex(real[k][i % realLengths[k]], imaginary[k][i % imaginaryLengths[k]]));
                }
                outputReal[i] = result.Real;
                outputImaginary[i] = result.Imaginary;
            });
        }

        public static Complex ComplexAdd(Complex a, Complex b) { return a + b; }

        public static Complex ComplexSubtract(Complex a, Complex b) { return a - b; }

        public static Complex ComplexMultiply(Complex a, Complex b) { return a * b; }

        /// <summary>
        /// X is read as the real part and Y as the imaginary part, each wrapped by its own count.
        /// For example, 3+4i gives sqrt(9 + 16) = 5.
        /// </summary>
        public static void ComplexAbs(int count, XYTripletSOA* input, double* output, bool threaded)
        {
            Loop(count, threaded, i =>
            {
                double re = input->X[i % input->CountX];
                double im = input->Y[i % input->CountY];
                output[i] = Math.Sqrt(re * re + im * im);
            });
        }

        public static void ComplexArg(int count, XYTripletSOA* input, double* output, bool threaded)
        {
            // Math.Atan2 takes the imaginary part first and returns radians from -π to π, not
            // cycles. For example, 0+1i gives π/2 and -1+0i gives π.
            Loop(count, threaded, i => output[i] = Math.Atan2(input->Y[i % input->CountY], input->X[i % input->CountX]));
        }
        #endregion complex

        #region 2d and 3d
        /// <summary>
        /// Center is the midpoint and Length the distance. Angle is the direction from point 1 to
        /// point 2 divided by 2π, so it runs in cycles from -0.5 to 0.5. For example, (0,0) to
        /// (2,2) gives center (1,1), length 2.828 and angle 0.125. Outputs are written at i
        /// unwrapped.
        /// </summary>
        public static void Points2Vector(XYTripletSOA* point1, XYTripletSOA* point2, XYTripletSOA* center, XYTripletSOA* lengthAngle, int count, bool threaded)
        {
            Loop(count, threaded, i =>
            {
                double x1 = point1->X[i % point1->CountX], y1 = point1->Y[i % point1->CountY];
                double x2 = point2->X[i % point2->CountX], y2 = point2->Y[i % point2->CountY];
                center->X[i] = (x1 + x2) / 2;
                center->Y[i] = (y1 + y2) / 2;
                lengthAngle->X[i] = Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
                lengthAngle->Y[i] = Math.Atan2(y2 - y1, x2 - x1) / (2 * Math.PI);
            });
        }

        /// <summary>
        /// This inverts Points2Vector: point 1 lies half the length behind the center along the
        /// angle, and point 2 lies half ahead. For example, center (1,1), length 2.828 and angle
        /// 0.125 give (0,0) and (2,2).
        /// </summary>
        public static void Vector2Points(XYTripletSOA* center, XYTripletSOA* lengthAngle, XYTripletSOA* point1, XYTripletSOA* point2, int count, bool threaded)
        {
            Loop(count, threaded, i =>
            {
                double x = center->X[i % center->CountX], y = center->Y[i % center->CountY];
                double half = lengthAngle->X[i % lengthAngle->CountX] / 2;
                double angle = 2 * Math.PI * lengthAngle->Y[i % lengthAngle->CountY];
                point1->X[i] = x - half * Math.Cos(angle);
                point1->Y[i] = y - half * Math.Sin(angle);
                point2->X[i] = x + half * Math.Cos(angle);
                point2->Y[i] = y + half * Math.Sin(angle);
            });
        }

        /// <summary>
        /// With pitch and yaw both 0, the vector points along -Z; yaw turns it toward -X and pitch
        /// lifts it toward +Y. For example, pitch 0.125, yaw 0.125 and length 2 give X =
        /// -2·0.707·0.707 = -1, Y = 1.414 and Z = -1.
        /// </summary>
        public static void Cartesian3d(int count, XYZTripletSOA* input, XYZTripletSOA* output, bool threaded)
        {
            Loop(count, threaded, i =>
            {
                double pitch = 2 * Math.PI * input->X[i % input->CountX];
                double yaw = 2 * Math.PI * input->Y[i % input->CountY];
                double length = input->Z[i % input->CountZ];
                output->X[i] = -length * Math.Cos(pitch) * Math.Sin(yaw);
                output->Y[i] = length * Math.Sin(pitch);
                output->Z[i] = -length * Math.Cos(pitch) * Math.Cos(yaw);
            });
        }

        /// <summary>
        /// Polar (3d): X, Y, Z in; Pitch, Yaw and Length out, the angles in cycles.
        /// </summary>
        public static void Polar3d(int count, XYZTripletSOA* input, XYZTripletSOA* output, bool threaded)
        {
            Loop(count, threaded, i =>
            {
                double x = input->X[i % input->CountX], y = input->Y[i % input->CountY], z = input->Z[i % input->CountZ];
                double length = Math.Sqrt(x * x + y * y + z * z);
                // Pitch is asin(y / length) in cycles, from -0.25 to 0.25. The zero vector gets 0
                // here, avoiding the NaN of 0/0.
                output->X[i] = length == 0 ? 0 : Math.Asin(y / length) / (2 * Math.PI);
                // Yaw inverts Cartesian3d through Atan2(-x, -z). When z is 0 it is -0.25 for
                // positive x and 0.25 otherwise, so (2,0,0) gives -0.25 and (0,5,0) gives 0.25.
                // For example, (-1,1.414,-1) has length 2, with pitch and yaw both 0.125.
                output->Y[i] = length == 0 ? 0 : z == 0 ? (x > 0 ? -0.25 : 0.25) : Math.Atan2(-x, -z) / (2 * Math.PI);
                output->Z[i] = length;
            });
        }

        /// <summary>
        /// Normalize (3d): each vector scaled to length 1, and its length.
        /// </summary>
        public static void Normalize3d(int count, XYZTripletSOA* input, XYZTripletSOA* output, double* outputLength, bool threaded)
        {
            Loop(count, threaded, i =>
            {
                // X, Y and Z wrap separately. With X = 3,0, Y = 0 and Z = 4,0, slice 0 is (3,0,4),
                // which gives (0.6,0,0.8) with length 5, and slice 1 is zero, which gives length
                // 0.
                double x = input->X[i % input->CountX], y = input->Y[i % input->CountY], z = input->Z[i % input->CountZ];
                outputLength[i] = Normalize(ref x, ref y, ref z);
                output->X[i] = x;
                output->Y[i] = y;
                output->Z[i] = z;
            });
        }
        #endregion 2d and 3d

        /// <summary>
        /// count is in doubles, 3 a slice; inputLength is the input's slice count.
        /// </summary>
        public static void Normalize3d(int count, int inputLength, double* input, double* output, double* outputLength, bool threaded)
        {
            // count / 3 truncates, so a trailing partial vector is never read or written. Each
            // slice writes three doubles to output and one to outputLength.
            Loop(count / 3, threaded, i =>
            {
                // % and * bind left to right, so this is (i % inputLength) * 3: the slice wraps
                // first, then steps to its vector's first double. For example, inputLength 2 and i
                // 3 give offset 3.
                double* v = input + i % inputLength * 3;
                double x = v[0], y = v[1], z = v[2];
                outputLength[i] = Normalize(ref x, ref y, ref z);
                output[i * 3] = x;
                output[i * 3 + 1] = y;
                output[i * 3 + 2] = z;
            });
        }

        /// <summary>
        /// Cross product of two spreads of 3d vectors, each wrapped by its own slice count.
        /// </summary>
        public static void CrossProduct3d(int count, double* input1, int count1, double* input2, int count2, double* output, bool threaded)
        {
            // Unlike the pointer Normalize3d, count here is in slices, and output needs 3 * count
            // doubles.
            Loop(count, threaded, i =>
            {
                double* a = input1 + i % count1 * 3;
                double* b = input2 + i % count2 * 3;
                // This is the right-handed cross product: (1,0,0) × (0,1,0) = (0,0,1).
                output[i * 3] = a[1] * b[2] - a[2] * b[1];
                output[i * 3 + 1] = a[2] * b[0] - a[0] * b[2];
                output[i * 3 + 2] = a[0] * b[1] - a[1] * b[0];
            });
        }

        /// <summary>
        /// Dot product of two spreads of 3d vectors, each wrapped by its own slice count.
        /// </summary>
        public static void DotProduct3d(int count, double* input1, int count1, double* input2, int count2, double* output, bool threaded)
        {
            Loop(count, threaded, i =>
            {
                double* a = input1 + i % count1 * 3;
                double* b = input2 + i % count2 * 3;
                // For example, (1,2,3)·(4,5,6) = 4 + 10 + 18 = 32.
                output[i] = a[0] * b[0] + a[1] * b[1] + a[2] * b[2];
            });
        }

        /// <summary>
        /// Reverse (Spreads): the count slices of the input in reverse order.
        /// </summary>
        public static void SpreadReverse(int count, double* input, double* output, bool threaded)
        {
            // There is no wrapping, so input must hold count slices. Output must be a separate
            // buffer, because written in place the later slices would read values already
            // overwritten.
            Loop(count, threaded, i => output[i] = input[count - 1 - i]);
        }
    }
}
