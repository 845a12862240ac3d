/*
 * Checks the angle, vector and complex nodes against hand-worked values, read from their named
 * output pins. Single-value inputs wrap, so each slice reuses them.
 */
using Xunit;
using static VVVV.Nodes.Threaded.Tests.NodeRunner;

namespace VVVV.Nodes.Threaded.Tests
{
    public class AlignedTests
    {
        [Fact]
        public void CartesianTurnsAnglesInCyclesIntoAVector()
        {
            // Slice 0 uses π/4 for both angles: X = -2·0.707·0.707 = -1, Y = 2·0.707, and Z = -1.
            // Slice 1 has both angles at 0 and length 2 wrapped, so it points along -Z.
            var outputs = Run("Cartesian (3d Threaded)", "Pitch=0.125,0", "Yaw=0.125,0", "Length=2");
            AssertClose("-1,0", outputs["X"]);
            AssertClose("1.41421356237,0", outputs["Y"]);
            AssertClose("-1,-2", outputs["Z"]);
        }

        [Fact]
        public void PolarGivesPitchYawAndLengthInCycles()
        {
            // The third slice is the zero vector, whose angles come out 0. The fourth has length
            // sqrt(1 + 2 + 1) = 2 and pitch asin(1.414/2) = 1/8 cycle.
            var outputs = Run("Polar (3d Threaded)", "X=2,-3,0,-1", "Y=0,0,0,1.41421356237309505", "Z=0,0,0,-1");
            AssertClose("0,0,0,0.125", outputs["Pitch"]);
            AssertClose("-0.25,0.25,0,0.125", outputs["Yaw"]);
            AssertClose("2,3,0,2", outputs["Length"]);
        }

        [Fact]
        public void NormalizeScalesToUnitLengthAndGivesTheLength()
        {
            var outputs = Run("Normalize (3d Threaded)", "X=3,0", "Y=0", "Z=4,0");
            AssertClose("0.6,0", outputs["X"]);
            AssertClose("0,0", outputs["Y"]);
            AssertClose("0.8,0", outputs["Z"]);
            AssertClose("5,0", outputs["Length"]);
        }

        [Fact]
        public void NormalizeEmptiesEveryOutputOnAnEmptyInput()
        {
            var host = Load("Normalize (3d Threaded)");
            host.Evaluate();
            // Emptying X alone makes the host's SpreadMax 0, so every output, not only X, must
            // drop to no slices.
            host["X"].Values = new double[0];
            host.Evaluate();
            foreach (var output in Outputs(host).Values) Assert.Empty(output);
        }

        [Fact]
        public void Points2VectorGivesMidpointLengthAndAngle()
        {
            var outputs = Run("Points2Vector (2d Threaded)", "X1=0", "Y1=0", "X2=2,0", "Y2=2");
            AssertClose("1,0", outputs["X"]);
            AssertClose("1,1", outputs["Y"]);
            // Slice 1 runs from (0,0) to (0,2), giving length 2 and angle 0.25, a quarter turn.
            AssertClose("2.82842712475,2", outputs["Length"]);
            AssertClose("0.125,0.25", outputs["Angle"]);
        }

        [Fact]
        public void Vector2PointsGivesBothEnds()
        {
            // At angle 0.5, a half turn, the cosine is -1, so point 1 lands at x = 1 + 1.414 and
            // point 2 at x = 1 - 1.414.
            var outputs = Run("Vector2Points (2d Threaded)", "X=1", "Y=1", "Length=2.82842712474619", "Angle=0.125,0.5");
            AssertClose("0,2.41421356237", outputs["X1"]);
            AssertClose("0,1", outputs["Y1"]);
            AssertClose("2,-0.41421356237", outputs["X2"]);
            AssertClose("2,1", outputs["Y2"]);
        }

        [Fact]
        public void ComplexAbsAndArgInRadians()
        {
            // Imaginary 4 wraps, so slice 1 of Abs is 1+4i with magnitude sqrt(17). Arg gives π/2
            // for i and π for -1.
            AssertClose("5,4.12310562562", Run("Abs (Complex Threaded)", "Input Real=3,1", "Input Imaginary=4")["Output"]);
            AssertClose("1.57079632679,3.14159265359", Run("Arg (Complex Threaded)", "Input Real=0,-1", "Input Imaginary=1,0")["Output"]);
        }
    }
}
