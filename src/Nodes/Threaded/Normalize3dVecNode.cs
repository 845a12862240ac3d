/*
 * Normalizes a spread of 3d vectors in native code and also outputs each input vector's length.
 * The input is a fast value pin, so Evaluate can pass its raw double buffer and its real value
 * count straight to NativeOperations.Normalize3d, together with both output buffers. SetPluginHost
 * creates every pin and must run before Evaluate.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

using VVVV.PluginInterfaces.V1;


namespace VVVV.Nodes.Threaded
{
	public class Normalize3dVecNode : IPlugin
	{
		#region DECLARATION
		
		#region fields & pins
		#pragma warning disable 0649
		private IPluginHost FHost;
		
		IValueFastIn vInput;
		
		private OperationOptionsInputPin vOpt;
		
		IValueOut vOutput;
		
		IValueOut vOutLen;
		#pragma warning restore 0649
		#endregion fields & pins
		
		#endregion DECLARATION
		
		#region PluginInfo
		public static IPluginInfo PluginInfo
		{
		   get
		   {
			   IPluginInfo info = new PluginInfo();
			   info.Name = "Normalize";
			   info.Category = "3d";
			   info.Version = "Vector Threaded";
			   info.Help = "Threaded Version of Normalize (3d Vector)";
			   info.Bugs = "";
			   info.Credits = "";
			   info.Warnings = "";
			   info.Author = "prinodor";
			   info.Tags = "garletra";
			   
			   MethodBase method = new StackTrace(true).GetFrame(0).GetMethod();
			   info.Namespace = method.DeclaringType.Namespace;
			   info.Class = method.DeclaringType.Name;
			   return info;
		   }
		}
		#endregion PluginInfo
		
		#region CONSTRUCTOR
		public Normalize3dVecNode()
		{
		}
		#endregion
		
		#region Plugin configuration
		public virtual void SetPluginHost(IPluginHost Host)
		{
		   FHost = Host;

		   Host.CreateValueFastInput("", 3, null, TSliceMode.Single, TPinVisibility.True, out vInput);
		   // A dimension 3 pin holds three doubles per slice; the input defaults to the vector (1,
		   // 0, 0), while the normalized output below defaults to zeros.
		   vInput.SetSubType3D(double.MinValue, double.MaxValue, 0.01, 1, 0, 0, false, false, false);
		   
		   vOpt = new OperationOptionsInputPin(Host, false);
		   
		   FHost.CreateValueOutput("Normalized", 3, null, TSliceMode.Single, TPinVisibility.True, out vOutput);
		   vOutput.SetSubType3D(double.MinValue, double.MaxValue, 0.01, 0, 0, 0, false, false, false);
		   
		   // One double per slice, so this buffer is a third the size of the normalized output's.
		   FHost.CreateValueOutput("Input Length", 1, null, TSliceMode.Single, TPinVisibility.True, out vOutLen);
		   vOutLen.SetSubType(double.MinValue, double.MaxValue, 0.01, 0, false, false, false);
		   
		}
		#endregion
		
		#region Configurate
		public virtual void Configurate(IPluginConfig Input)
		{
		}
		#endregion Configurate
		
		#region mainloop
		public virtual unsafe void Evaluate(int SpreadMax)
		{
		   // Setting the slice counts before the zero check empties both outputs when SpreadMax is
		   // 0.
		   vOutput.SliceCount = SpreadMax;
		   vOutLen.SliceCount = SpreadMax;
		   
		   if (SpreadMax > 0)
		   {
			   int inputLength;
			   double* input;
			   double* output;
			   double* outputLen;
			   
			   vInput.GetValuePointer(out inputLength, out input);
			   
			   vOutput.GetValuePointer(out output);
			   
			   vOutLen.GetValuePointer(out outputLen);
			   
			   // The first argument counts doubles, not vectors: SpreadMax 4 gives 12 output
			   // values and 4 lengths. inputLength is the input's own value count, which can
			   // differ from that figure.
			   NativeOperations.Normalize3d(SpreadMax * 3, inputLength, input, output, outputLen, vOpt.IsThreaded());
		   }
		} 
		#endregion mainloop

		#region CanPreview
		public virtual bool AutoEvaluate
		{
		   get
		   {
			   return false;
		   }
		}
		#endregion
	}
}
