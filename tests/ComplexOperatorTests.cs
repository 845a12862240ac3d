/*
 * Checks the complex operators slice by slice with two operand pairs, then that raising Input
 * Count adds a third pair that folds into the product.
 */
using Xunit;
using static VVVV.Nodes.Threaded.Tests.NodeRunner;

namespace VVVV.Nodes.Threaded.Tests
{
    public class ComplexOperatorTests
    {
        [Theory]
        [InlineData("+ (Complex Threaded)", "4,5", "6,4")]
        [InlineData("- (Complex Threaded)", "-2,-1", "-2,-4")]
        [InlineData("* (Complex Threaded)", "-5,6", "10,8")]
        public void OperatorCombinesEachPair(string node, string expectedReal, string expectedImaginary)
        {
            // The second pair wraps to 3+4i in both slices, so * gives (1+2i)(3+4i) = -5+10i and
            // 2(3+4i) = 6+8i.
            var outputs = Run(node, "Input Real 1=1,2", "Input Imaginary 1=2,0", "Input Real 2=3", "Input Imaginary 2=4");
            AssertClose(expectedReal, outputs["Output Real"]);
            AssertClose(expectedImaginary, outputs["Output Imaginary"]);
        }

        [Fact]
        public void InputCountAddsAPairThatTheResultTakesIn()
        {
            var outputs = Run("* (Complex Threaded)", "Input Count=3", "Input Real 1=1", "Input Imaginary 1=2",
                "Input Real 2=3", "Input Imaginary 2=4", "Input Real 3=0", "Input Imaginary 3=1");
            AssertClose("-10", outputs["Output Real"]);
            AssertClose("-5", outputs["Output Imaginary"]);
        }
    }
}
