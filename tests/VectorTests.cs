/*
 * Runs threaded vector and spread nodes through Run with pin assignments, then checks named
 * outputs approximately with AssertClose.
 */
using Xunit;
using static VVVV.Nodes.Threaded.Tests.NodeRunner;

namespace VVVV.Nodes.Threaded.Tests
{
    public class VectorTests
    {
        [Fact]
        public void NormalizeVectorScalesToUnitLength()
        {
            // The vector 3,0,4 has length 5, so dividing each component by 5 gives 0.6,0,0.8.
            var outputs = Run("Normalize (3d Vector Threaded)", "=3,0,4");
            AssertClose("0.6,0,0.8", outputs["Normalized"]);
            AssertClose("5", outputs["Input Length"]);
        }

        [Fact]
        public void NormalizeVectorOfZeroGivesZeros()
        {
            var outputs = Run("Normalize (3d Vector Threaded)", "=0,0,0");
            AssertClose("0,0,0", outputs["Normalized"]);
            AssertClose("0", outputs["Input Length"]);
        }

        [Fact]
        public void CrossProductWrapsTheShorterInput()
        {
            // Input 2 holds one vector reused for both slices: x cross y is 0,0,1 and z cross y is
            // -1,0,0.
            AssertClose("0,0,1,-1,0,0", Run("* (3d Cross Threaded)", "Input 1=1,0,0,0,0,1", "Input 2=0,1,0")["Output"]);
        }

        [Fact]
        public void DotProductWrapsTheShorterInput()
        {
            // Both slices are dotted with 4,5,6: 4+10+18 gives 32, and 0,1,0 picks out 5.
            AssertClose("32,5", Run("* (3d Dot Threaded)", "Input 1=1,2,3,0,1,0", "Input 2=4,5,6")["Output"]);
        }

        [Fact]
        public void ReverseGivesTheSlicesInReverseOrder()
        {
            AssertClose("3,2,1", Run("Reverse (Spreads Threaded)", "Input=1,2,3")["Output"]);
        }
    }
}
