/*
 * Load makes a node from its listed name, and Run sets that node's pins from text and evaluates it
 * once. Outputs and AssertClose then read and compare the output spreads by pin name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using VVVV.Nodes;
using VVVV.PluginInterfaces.V1;
using Xunit;

namespace VVVV.Nodes.Threaded.Tests
{
    /// <summary>
    /// Drives a node through the in-memory host as the example program does.
    /// </summary>
    internal static class NodeRunner
    {
        public static MemoryPluginHost Load(string node)
        {
            // A name that is not listed makes the indexer throw KeyNotFoundException, so a
            // misspelt node fails at once.
            var type = MemoryPluginHost.FindPlugins(typeof(ValueOperatorNode).Assembly)[node];
            return new MemoryPluginHost((IPlugin)Activator.CreateInstance(type));
        }

        /// <summary>
        /// Settings are written "Pin=v1,v2,..."; config pins are set first, then the inputs.
        /// </summary>
        public static Dictionary<string, double[]> Run(string node, params string[] settings)
        {
            var host = Load(node);
            var pairs = settings.Select(s => s.Split('=', 2)).ToList();
            // Configuring can add input pins, such as Input 3 after Input Count=3, so configs must
            // run before inputs are set. A pin name that does not exist makes host[...] null and
            // throws here.
            foreach (var pair in pairs.Where(p => host[p[0]].Direction == TPinDirection.Config))
            {
                host.Configurate(pair[0], Parse(pair[1]));
            }
            foreach (var pair in pairs.Where(p => host[p[0]].Direction == TPinDirection.Input))
            {
                host[pair[0]].Values = Parse(pair[1]);
            }
            host.Evaluate();
            return Outputs(host);
        }

        public static Dictionary<string, double[]> Outputs(MemoryPluginHost host)
        {
            // Values hands out a copy, so the dictionary keeps this evaluation's results even if
            // the pins change afterwards.
            return host.Pins.Where(p => p.Direction == TPinDirection.Output).ToDictionary(p => p.Name, p => p.Values);
        }

        public static double[] Parse(string values)
        {
            return values.Length == 0 ? new double[0] : values.Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
        }

        public static void AssertClose(string expected, double[] actual)
        {
            var values = Parse(expected);
            Assert.Equal(values.Length, actual.Length);
            // The lengths must match first, then each value must agree to 9 decimal places.
            for (int i = 0; i < values.Length; i++) Assert.Equal(values[i], actual[i], 9);
        }
    }
}
