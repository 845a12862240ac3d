/*
 * Compares two value spreads within a tolerance in native code, writing a result and an inverse
 * result per slice. All three numeric inputs are fast pins, so Evaluate takes each raw buffer with
 * its own length. It passes them, the output count and both output buffers to
 * NativeOperations.ValueEquals. Unlike the ValueOperatorNode subclasses, this node builds its own
 * pins, including a Threaded toggle in place of an options pin.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using VVVV.PluginInterfaces.V1;

namespace VVVV.Nodes.Threaded
{
	public class ValueEqualsNode : IPlugin
	{
		#region DECLARATION
		
		#region fields & pins
		#pragma warning disable 0649
		private IPluginHost FHost;
		
		IValueFastIn vInput1;  
		
		IValueFastIn vInput2;
		
		IValueFastIn vInputEpsilon;
		
		IValueFastIn vInThreaded;
		
		IValueOut vOutput;
		 
		IValueOut vInvOutput;
		#pragma warning restore 0649
		#endregion fields & pins

		#endregion DECLARATION
		
		#region PluginInfo
		public static IPluginInfo PluginInfo
		{
		   get
		   {
			   IPluginInfo info = new PluginInfo();
			   info.Name = "=";
			   info.Category = "Value";
			   info.Version = "Threaded";
			   info.Help = "Multi Threaded version of = (Value)";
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
		public ValueEqualsNode()
		{
		}
		#endregion
		
		#region Plugin configuration
		public virtual void SetPluginHost(IPluginHost Host)
		{
		   FHost = Host;

		   Host.CreateValueFastInput("Input 1", 1, null, TSliceMode.Single, TPinVisibility.True, out vInput1);
		   vInput1.SetSubType(double.MinValue, double.MaxValue, 0.01, 0, false, false, false);
		   
		   FHost.CreateValueFastInput("Input 2", 1, null, TSliceMode.Single, TPinVisibility.True, out vInput2);
		   vInput2.SetSubType(double.MinValue, double.MaxValue, 0.01, 0, false, false, false);
		   
		   Host.CreateValueFastInput("Epsilon", 1, null, TSliceMode.Single, TPinVisibility.True, out vInputEpsilon);
		   // Epsilon defaults to 0.0000001 and is passed to the native comparison as its own
		   // spread, with its own length.
		   vInputEpsilon.SetSubType(double.MinValue, double.MaxValue, 0.01, 0.0000001, false, false, false);
		   
		   Host.CreateValueFastInput("Threaded", 1, null, TSliceMode.Single, TPinVisibility.True, out vInThreaded);
		   // Range 0 to 1 with step 1 and the toggle flag set makes this an on/off switch that
		   // defaults to off.
		   vInThreaded.SetSubType(0, 1, 1, 0, false, true, false);
		   
		   FHost.CreateValueOutput("Output", 1, null, TSliceMode.Single, TPinVisibility.True, out vOutput);
		   // Both outputs use step 1 with the integer flag set.
		   vOutput.SetSubType(double.MinValue, double.MaxValue, 1, 0, false, false, true);
		   
		   FHost.CreateValueOutput("Inverse Output", 1, null, TSliceMode.Single, TPinVisibility.True, out vInvOutput);
		   vInvOutput.SetSubType(double.MinValue, double.MaxValue, 1, 0, false, false, true);
		}
		#endregion
		
		#region Configurate
		public virtual void Configurate(IPluginConfig Input)
		{
		}
		#endregion
		
		#region mainloop
		public virtual unsafe void Evaluate(int SpreadMax)
		{
		   // Setting both slice counts first empties the outputs when SpreadMax is 0, before any
		   // buffer is read.
		   vOutput.SliceCount = SpreadMax;
		   vInvOutput.SliceCount = SpreadMax;
		   
		   if (SpreadMax > 0)
		   {
			   int len1;
			   int len2;
			   int len3;
			   double threaded;
			   double* input1;
			   double* input2;
			   double* inputEpsilon;
			   double* output;
			   double* outputInv;
			   
			   vInput1.GetValuePointer(out len1, out input1);
			   vInput2.GetValuePointer(out len2, out input2);
			   
			   vInputEpsilon.GetValuePointer(out len3, out inputEpsilon);
			   // Only the first slice of the toggle is read, so one setting governs the whole
			   // call.
			   vInThreaded.GetValue(0, out threaded);
			   
			   vOutput.GetValuePointer(out output);
			   
			   vInvOutput.GetValuePointer(out outputInv);
			   
			   // Each input travels with its own length, so inputs of different sizes reach the
			   // native side as they are; SpreadMax sets how many results are written. The toggle
			   // becomes a bool through the 0.5 threshold: 1 passes true and 0 passes false.
			   NativeOperations.ValueEquals(len1, input1, len2, input2, len3, inputEpsilon, SpreadMax, output, outputInv, threaded > 0.5);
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
