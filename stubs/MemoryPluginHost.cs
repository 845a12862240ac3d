// Stand-in for the vvvv host: it keeps the pins a node creates in memory, by name and in the order
// they were created, hands the node SpreadMax by vvvv's rule, and lets its caller set and read any pin.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace VVVV.PluginInterfaces.V1
{
    public enum TPinDirection { Input, Output, Config }

    public class MemoryPluginHost : IPluginHost
    {
        private readonly List<ValuePin> FPins = new List<ValuePin>();

        public MemoryPluginHost(IPlugin plugin)
        {
            Plugin = plugin;
            plugin.SetPluginHost(this);
        }

        public IPlugin Plugin { get; }

        public IReadOnlyList<ValuePin> Pins => FPins;

        public ValuePin this[string name] => FPins.Find(pin => pin.Name == name);

        /// <summary>
        /// The largest slice count of the input pins, config pins aside; 0 when any input pin is empty.
        /// </summary>
        public int SpreadMax
        {
            get
            {
                var inputs = FPins.Where(pin => pin.Direction == TPinDirection.Input).ToList();
                return inputs.Count == 0 || inputs.Any(pin => pin.SliceCount == 0) ? 0 : inputs.Max(pin => pin.SliceCount);
            }
        }

        /// <summary>
        /// The node classes of an assembly, by their PluginInfo written "Name (Category Version)".
        /// </summary>
        public static SortedDictionary<string, Type> FindPlugins(Assembly assembly)
        {
            var plugins = new SortedDictionary<string, Type>(StringComparer.Ordinal);
            foreach (var type in assembly.GetTypes())
            {
                var property = type.GetProperty("PluginInfo", BindingFlags.Public | BindingFlags.Static);
                if (type.IsAbstract || property == null || !typeof(IPlugin).IsAssignableFrom(type)) continue;
                var info = (IPluginInfo)property.GetValue(null);
                plugins[info.Name + " (" + info.Category + " " + info.Version + ")"] = type;
            }
            return plugins;
        }

        public void Configurate(string name, params double[] values)
        {
            this[name].Values = values;
            Plugin.Configurate(this[name]);
        }

        public void Evaluate()
        {
            Plugin.Evaluate(SpreadMax);
        }

        public void CreateValueInput(string Name, int Dimension, string[] DimensionNames, TSliceMode SliceMode, TPinVisibility Visibility, out IValueIn Pin)
        {
            Pin = AddPin(Name, Dimension, TPinDirection.Input, Visibility);
        }

        public void CreateValueFastInput(string Name, int Dimension, string[] DimensionNames, TSliceMode SliceMode, TPinVisibility Visibility, out IValueFastIn Pin)
        {
            Pin = AddPin(Name, Dimension, TPinDirection.Input, Visibility);
        }

        public void CreateValueOutput(string Name, int Dimension, string[] DimensionNames, TSliceMode SliceMode, TPinVisibility Visibility, out IValueOut Pin)
        {
            Pin = AddPin(Name, Dimension, TPinDirection.Output, Visibility);
        }

        public void CreateValueConfig(string Name, int Dimension, string[] DimensionNames, TSliceMode SliceMode, TPinVisibility Visibility, out IValueConfig Pin)
        {
            Pin = AddPin(Name, Dimension, TPinDirection.Config, Visibility);
        }

        public void DeletePin(IPluginIO Pin)
        {
            FPins.Remove((ValuePin)Pin);
        }

        private ValuePin AddPin(string name, int dimension, TPinDirection direction, TPinVisibility visibility)
        {
            var pin = new ValuePin(name, dimension, direction) { Visibility = visibility };
            FPins.Add(pin);
            return pin;
        }
    }

    /// <summary>
    /// A pin's spread: a pinned buffer of doubles, Dimension doubles a slice.
    /// </summary>
    public unsafe class ValuePin : IValueIn, IValueFastIn, IValueOut, IValueConfig
    {
        private double[] FValues = GC.AllocateArray<double>(0, true);

        public ValuePin(string name, int dimension, TPinDirection direction)
        {
            Name = name;
            Dimension = dimension;
            Direction = direction;
        }

        public string Name { get; }

        public int Dimension { get; }

        public TPinDirection Direction { get; }

        public TPinVisibility Visibility { get; init; }

        public int Order { get; set; }

        /// <summary>
        /// Setting another count resizes the buffer, and pointers taken before no longer hold.
        /// </summary>
        public int SliceCount
        {
            get { return FValues.Length / Dimension; }
            set { if (value * Dimension != FValues.Length) FValues = GC.AllocateArray<double>(value * Dimension, true); }
        }

        public double[] Values
        {
            get { return (double[])FValues.Clone(); }
            set
            {
                SliceCount = value.Length / Dimension;
                value.AsSpan(0, FValues.Length).CopyTo(FValues);
            }
        }

        public void SetSubType(double Min, double Max, double StepSize, double Default, bool IsBang, bool IsToggle, bool IsInteger)
        {
            Values = new[] { Default };
        }

        public void SetSubType3D(double Min, double Max, double StepSize, double DefaultX, double DefaultY, double DefaultZ, bool IsBang, bool IsToggle, bool IsInteger)
        {
            Values = new[] { DefaultX, DefaultY, DefaultZ };
        }

        public void GetValue(int Index, out double Value)
        {
            Value = FValues.Length == 0 ? 0 : FValues[Index % FValues.Length];
        }

        public void GetValuePointer(out int SliceCount, out double* Value)
        {
            SliceCount = this.SliceCount;
            GetValuePointer(out Value);
        }

        public void GetValuePointer(out double* Value)
        {
            Value = (double*)Unsafe.AsPointer(ref MemoryMarshal.GetArrayDataReference(FValues));
        }
    }
}
