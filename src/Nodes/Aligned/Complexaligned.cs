/*
 * Defines two plugin nodes, Abs and Arg in the Complex category, that each reduce complex slices
 * to one double per slice in native code. Both inherit their input, output and options pins from
 * AbstractSingleComplexOperation. Each supplies only metadata and a DoEvaluate that passes the
 * input column pointer, the output double buffer and the options flag to the matching
 * NativeOperations routine. The two classes differ only in which routine they call.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Reflection;
using VVVV.PluginInterfaces.V1;

namespace VVVV.Nodes.Aligned
{
	public class ComplexAbsNode : AbstractSingleComplexOperation
	{
		#region PluginInfo
		public static IPluginInfo PluginInfo
		{
			get
			{
				IPluginInfo info = new PluginInfo();
				info.Name = "Abs";
				info.Category = "Complex";
				info.Version = "Threaded";
				info.Help = "";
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

		#region constructor/destructor
		#pragma warning disable 0612
		/// <summary>
		/// Warning 0612 is the obsolete-member warning; it is silenced only around this call to the
		/// base constructor.
		/// </summary>
		public ComplexAbsNode() : base() {}
		#pragma warning restore 0612
		#endregion constructor/destructor

		#region DoEvaluate
		protected unsafe override void DoEvaluate(int SpreadMax)
		{
			//fetch the inputs
			unsafe
			{	
				XYTripletSOA* ptrIn = vIn.GetData();
				
				double* ptrOut;
				// The output is one plain double per slice, so the raw value buffer is taken
				// rather than a paired-column pointer.
				vOut.GetValuePointer(out ptrOut);

				// SpreadMax is passed as the slice count the routine works over, with input
				// pointer before output pointer.
				NativeOperations.ComplexAbs(SpreadMax, ptrIn, ptrOut, vOpt.IsThreaded());
			}	
		}
		#endregion DoEvaluate
	}

	public class ComplexArgNode : AbstractSingleComplexOperation
	{
		#region PluginInfo
		public static IPluginInfo PluginInfo
		{
			get
			{
				IPluginInfo info = new PluginInfo();
				info.Name = "Arg";
				info.Category = "Complex";
				info.Version = "Threaded";
				info.Help = "";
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

		#region constructor/destructor
		#pragma warning disable 0612
		public ComplexArgNode() : base() {}
		#pragma warning restore 0612
		#endregion constructor/destructor

		#region DoEvaluate
		protected unsafe override void DoEvaluate(int SpreadMax)
		{
			//fetch the inputs
			unsafe
			{	
				XYTripletSOA* ptrIn = vIn.GetData();
				
				double* ptrOut;
				vOut.GetValuePointer(out ptrOut);

				// Same pointers, count and flag as the Abs node; only the native routine differs.
				NativeOperations.ComplexArg(SpreadMax, ptrIn, ptrOut, vOpt.IsThreaded());
			}	
		}
		#endregion DoEvaluate
	}
}
