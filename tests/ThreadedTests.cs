/*
 * Checks that each listed node gives the same outputs with its Threaded pin on as off, and that
 * every node shows its non-config pins other than Threaded in the patch.
 */
using System;
using System.Linq;
using VVVV.PluginInterfaces.V1;
using Xunit;
using static VVVV.Nodes.Threaded.Tests.NodeRunner;

namespace VVVV.Nodes.Threaded.Tests
{
    public class ThreadedTests
    {
        [Theory]
        [InlineData("+ (Value Threaded)")]
        [InlineData("= (Value Threaded)")]
        [InlineData("* (Complex Threaded)")]
        [InlineData("Cartesian (3d Threaded)")]
        public void ThreadedGivesTheSameResultAsNot(string node)
        {
            var host = Load(node);
            // Threaded is itself an input pin, so it is left out here and keeps its default value
            // for the first run.
            var inputs = host.Pins.Where(p => p.Direction == TPinDirection.Input && p.Name != "Threaded").ToList();
            for (int k = 0; k < inputs.Count; k++)
            {
                // Input k gets 1000 + 7k slices, so the counts differ and wrapping is exercised.
                // The values are rounded to one decimal, so equal values across inputs occur.
                inputs[k].Values = Enumerable.Range(0, 1000 + 7 * k).Select(i => Math.Round(Math.Sin(i * (k + 1)), 1)).ToArray();
            }
            host.Evaluate();
            var plain = Outputs(host);

            host["Threaded"].Values = new double[] { 1 };
            host.Evaluate();
            Assert.Equal(plain, Outputs(host));
            // The last input is the longest, so the first output must have 1000 + 7 ×
            // (inputs.Count - 1) slices.
            Assert.Equal(1000 + 7 * (inputs.Count - 1), plain.Values.First().Length);
        }

        [Fact]
        public void EveryNodeShowsItsDataPinsInThePatch()
        {
            foreach (var node in MemoryPluginHost.FindPlugins(typeof(ValueOperatorNode).Assembly).Keys)
            {
                // Only config pins and Threaded may be hidden, and the failure message names any
                // other hidden pin.
                var hidden = Load(node).Pins.Where(p => p.Direction != TPinDirection.Config && p.Name != "Threaded" && p.Visibility != TPinVisibility.True);
                Assert.True(!hidden.Any(), node + ": " + string.Join(", ", hidden.Select(p => p.Name)));
            }
        }
    }
}
