// Stand-in for vvvv's plugin interface version 1: only the types and members that the nodes in src/ call.
namespace VVVV.PluginInterfaces.V1
{
    public enum TSliceMode { Single, Dynamic }

    public enum TPinVisibility { True, OnlyInspector }

    public interface IPluginInfo
    {
        string Name { get; set; }
        string Category { get; set; }
        string Version { get; set; }
        string Help { get; set; }
        string Bugs { get; set; }
        string Credits { get; set; }
        string Warnings { get; set; }
        string Author { get; set; }
        string Tags { get; set; }
        string Namespace { get; set; }
        string Class { get; set; }
    }

    public class PluginInfo : IPluginInfo
    {
        public string Name { get; set; }
        public string Category { get; set; }
        public string Version { get; set; }
        public string Help { get; set; }
        public string Bugs { get; set; }
        public string Credits { get; set; }
        public string Warnings { get; set; }
        public string Author { get; set; }
        public string Tags { get; set; }
        public string Namespace { get; set; }
        public string Class { get; set; }
    }

    public interface IPlugin
    {
        void SetPluginHost(IPluginHost Host);
        void Configurate(IPluginConfig Input);
        void Evaluate(int SpreadMax);
        bool AutoEvaluate { get; }
    }

    public interface IPluginIO
    {
        int Order { get; set; }
    }

    public interface IPluginConfig : IPluginIO
    {
    }

    public interface IValueIn : IPluginIO
    {
        void SetSubType(double Min, double Max, double StepSize, double Default, bool IsBang, bool IsToggle, bool IsInteger);
        void GetValue(int Index, out double Value);
    }

    public unsafe interface IValueFastIn : IPluginIO
    {
        void SetSubType(double Min, double Max, double StepSize, double Default, bool IsBang, bool IsToggle, bool IsInteger);
        void SetSubType3D(double Min, double Max, double StepSize, double DefaultX, double DefaultY, double DefaultZ, bool IsBang, bool IsToggle, bool IsInteger);
        void GetValue(int Index, out double Value);
        void GetValuePointer(out int SliceCount, out double* Value);
    }

    public unsafe interface IValueOut : IPluginIO
    {
        int SliceCount { set; }
        void SetSubType(double Min, double Max, double StepSize, double Default, bool IsBang, bool IsToggle, bool IsInteger);
        void SetSubType3D(double Min, double Max, double StepSize, double DefaultX, double DefaultY, double DefaultZ, bool IsBang, bool IsToggle, bool IsInteger);
        void GetValuePointer(out double* Value);
    }

    public interface IValueConfig : IPluginConfig
    {
        void SetSubType(double Min, double Max, double StepSize, double Default, bool IsBang, bool IsToggle, bool IsInteger);
        void GetValue(int Index, out double Value);
    }

    public interface IPluginHost
    {
        void CreateValueInput(string Name, int Dimension, string[] DimensionNames, TSliceMode SliceMode, TPinVisibility Visibility, out IValueIn Pin);
        void CreateValueFastInput(string Name, int Dimension, string[] DimensionNames, TSliceMode SliceMode, TPinVisibility Visibility, out IValueFastIn Pin);
        void CreateValueOutput(string Name, int Dimension, string[] DimensionNames, TSliceMode SliceMode, TPinVisibility Visibility, out IValueOut Pin);
        void CreateValueConfig(string Name, int Dimension, string[] DimensionNames, TSliceMode SliceMode, TPinVisibility Visibility, out IValueConfig Pin);
        void DeletePin(IPluginIO Pin);
    }
}
