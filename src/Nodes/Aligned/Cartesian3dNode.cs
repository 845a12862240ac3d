/*
 * Wraps a native Cartesian (3d) routine as a host plugin. SetPluginHost builds a three-column
 * input named Pitch, Yaw and Length, an options pin and a three-column output. Evaluate then hands
 * raw pointers to those columns to NativeOperations.Cartesian3d. SetPluginHost must run before
 * Evaluate, because Evaluate dereferences the pins it creates.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Reflection;
using VVVV.PluginInterfaces.V1;

namespace VVVV.Nodes.Aligned
{
	public class Cartesian3dNode : IPlugin
	{
		#region fields & pins
		#pragma warning disable 0649
		private IPluginHost FHost;

		XYZSOAInputPin vIn;

		private OperationOptionsInputPin vOpt;
		
		XYZSOAOutputPin vOut;
		#pragma warning restore 0649
		#endregion fields & pins	
		
		#region PluginInfo
		public static IPluginInfo PluginInfo
		{
			get
			{
				IPluginInfo info = new PluginInfo();
				info.Name = "Cartesian";
				info.Category = "3d";
				info.Version = "Threaded";
				info.Help = "Threaded version of Cartesian (3d)";
				info.Bugs = "";
				info.Credits = "";
				info.Warnings = "";
				info.Author = "prinodor";
				info.Tags = "garletra";

				// Frame 0 of a fresh stack trace is this getter itself, so its declaring type
				// supplies the namespace and class name without hard-coding them.
				MethodBase method = new StackTrace(true).GetFrame(0).GetMethod();
				info.Namespace = method.DeclaringType.Namespace;
				info.Class = method.DeclaringType.Name;
				return info;
			}
		}
		#endregion PluginInfo
		
		#region constructor/destructor
		public Cartesian3dNode()
		{
		}
		#endregion constructor/destructor
		
		#region Plugin configuration
		public virtual void SetPluginHost(IPluginHost Host)
		{
			// Stored before the pins are built; the output constructor below is given FHost, so
			// this order matters.
			FHost = Host;
			//initialize inputs and outputs
			vIn = new XYZSOAInputPin(Host, "Pitch", "Yaw", "Length", 0, 0, 1);

			vOpt = new OperationOptionsInputPin(Host, false);

			vOut = new XYZSOAOutputPin(FHost);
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
			// The output is requested at SpreadMax before the zero check, so even a spread of zero
			// goes through it, while the input is read only when there is work.
			XYZTripletSOA* ptrOut = vOut.GetData(SpreadMax);
			if (SpreadMax > 0) 
			{				
				XYZTripletSOA* ptrIn = vIn.GetData();
				// Argument order here is count first, then input and output pointers, then the
				// flag from the options pin.
				NativeOperations.Cartesian3d(SpreadMax, ptrIn, ptrOut, vOpt.IsThreaded());
			}
		}
		#endregion
		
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
