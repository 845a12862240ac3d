/*
 * Checks each value and boolean operator by its Output pin, one data row per node with its pin
 * settings. It then covers the chained comparisons, Equals' epsilon, the Input Count config pin
 * and an empty operand.
 */
using System.Linq;
using VVVV.PluginInterfaces.V1;
using Xunit;
using static VVVV.Nodes.Threaded.Tests.NodeRunner;

namespace VVVV.Nodes.Threaded.Tests
{
    public class ValueOperatorTests
    {
        [Theory]
        [InlineData("+ (Value Threaded)", "111,112,113", "Input Count=3", "Input 1=1,2,3", "Input 2=10", "Input 3=100")]
        [InlineData("- (Value Threaded)", "7,17", "Input Count=3", "Input 1=10,20", "Input 2=1", "Input 3=2")]
        [InlineData("* (Value Threaded)", "24,36", "Input Count=3", "Input 1=2,3", "Input 2=4", "Input 3=3")]
        [InlineData("/ (Value Threaded)", "3,Infinity,-Infinity,NaN", "Input 1=6,1,-1,0", "Input 2=2,0,0,0")]
        [InlineData("Max (Value Threaded)", "3,5", "Input Count=3", "Input 1=1,5", "Input 2=3", "Input 3=-2")]
        [InlineData("Min (Value Threaded)", "-2,-4", "Input Count=3", "Input 1=1,-4", "Input 2=3", "Input 3=-2")]
        [InlineData("Mod (Value Threaded)", "2,-2,1.5", "Input 1=-1,7,5.5", "Input 2=3,-3,2")]
        [InlineData("AND (Boolean Threaded)", "1,1,0,0", "Input Count=3", "Input 1=1,0.5,0.4,1", "Input 2=1", "Input 3=1,1,1,0")]
        [InlineData("OR (Boolean Threaded)", "0,1,0,1", "Input Count=3", "Input 1=0,0.5,0.4,0", "Input 2=0", "Input 3=0,0,0,1")]
        public void OperatorCombinesEveryInputPerSlice(string node, string expected, params string[] settings)
        {
            AssertClose(expected, Run(node, settings)["Output"]);
        }

        [Fact]
        public void ComparisonsHoldForEachInputAndTheNext()
        {
            // Per slice the inputs read (3,2,1), (3,2,2), (3,3,3) and (1,2,3), so > holds only for
            // the falling first slice and < only for the rising last one.
            string[] settings = { "Input Count=3", "Input 1=3,3,3,1", "Input 2=2,2,3,2", "Input 3=1,2,3,3" };
            AssertClose("1,0,0,0", Run("> (Value Threaded)", settings)["Output"]);
            AssertClose("1,1,1,0", Run(">= (Value Threaded)", settings)["Output"]);
            AssertClose("0,0,0,1", Run("< (Value Threaded)", settings)["Output"]);
            AssertClose("0,0,1,1", Run("<= (Value Threaded)", settings)["Output"]);
        }

        [Fact]
        public void EqualsComparesWithinEpsilon()
        {
            // With no Epsilon set, a difference of 1e-8 still counts as equal but a difference of
            // 1 does not. Epsilon 0.5 then admits 1.5, because the test is inclusive, but not 1.6.
            var outputs = Run("= (Value Threaded)", "Input 1=1,2,1.00000001", "Input 2=1");
            AssertClose("1,0,1", outputs["Output"]);
            AssertClose("0,1,0", outputs["Inverse Output"]);
            AssertClose("1,0", Run("= (Value Threaded)", "Input 1=1.5,1.6", "Input 2=1", "Epsilon=0.5")["Output"]);
        }

        [Fact]
        public void InputCountAddsAndRemovesOperandPins()
        {
            var host = Load("+ (Value Threaded)");
            host.Configurate("Input Count", 3);
            host["Input 1"].Values = new double[] { 1 };
            host["Input 2"].Values = new double[] { 10 };
            host["Input 3"].Values = new double[] { 100 };
            host.Evaluate();
            AssertClose("111", Outputs(host)["Output"]);

            host.Configurate("Input Count", 2);
            // Lowering Input Count deletes the surplus pin, so looking up its name gives null.
            Assert.Null(host["Input 3"]);
            host.Evaluate();
            AssertClose("11", Outputs(host)["Output"]);

            host.Configurate("Input Count", 1);
            // Input Count 1 still leaves two operand pins.
            Assert.Equal(new[] { "Input 1", "Input 2" }, host.Pins.Where(p => p.Direction == TPinDirection.Input && p.Name != "Threaded").Select(p => p.Name));
        }

        [Fact]
        public void EmptyOperandEmptiesOutput()
        {
            var host = Load("+ (Value Threaded)");
            host.Evaluate();
            // The default spreads give a single output slice.
            Assert.Single(Outputs(host)["Output"]);

            // One empty input makes SpreadMax 0 even though Input 1 still holds a value.
            host["Input 2"].Values = new double[0];
            host.Evaluate();
            Assert.Empty(Outputs(host)["Output"]);
        }
    }
}
