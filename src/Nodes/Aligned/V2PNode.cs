/*
 * Calls NativeOperations.Vector2Points to turn an X/Y input and a Length/Angle input into two XY
 * point outputs per slice. The pin layout is the reverse of the Points2Vector node's.
 * SetPluginHost creates the pins and must run before Evaluate. Evaluate sizes both outputs at
 * SpreadMax and fetches the inputs and calls the native routine only when the spread is non-zero.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using VVVV.PluginInterfaces.V1;

namespace VVVV.Nodes.Aligned
{
	public class V2PNode : IPlugin
	{
		#region fields & pins
		private IPluginHost FHost;

		XYSOAInputPin vInCe;

		XYSOAInputPin vInLa;

		XYSOAOutputPin vOutP1;

		XYSOAOutputPin vOutP2;

		private OperationOptionsInputPin vOpt;
		#endregion fields & pins

		#region PluginInfo
		public static IPluginInfo PluginInfo
		{
			get
			{
				IPluginInfo info = new PluginInfo();
				info.Name = "Vector2Points";
				info.Category = "2d";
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
		public V2PNode()
		{
		}
		#endregion constructor/destructor

		#region Plugin configuration
		public virtual void SetPluginHost(IPluginHost Host)
		{
			// Assigned before the pins are built, since several constructors below receive FHost
			// rather than Host.
			FHost = Host;
			//initialize inputs and outputs
			vInCe = new XYSOAInputPin(Host, "X", "Y");
			vInLa = new XYSOAInputPin(FHost, "Length", "Angle");

			vOpt = new OperationOptionsInputPin(Host, false);

			vOutP1 = new XYSOAOutputPin(FHost, "X1", "Y1");
			vOutP2 = new XYSOAOutputPin(FHost, "X2", "Y2");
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
			// Outputs are requested at SpreadMax even when it is zero; inputs are touched only
			// inside the check.
			XYTripletSOA* ptrOutP1 = vOutP1.GetData(SpreadMax);
			XYTripletSOA* ptrOutP2 = vOutP2.GetData(SpreadMax);
			if (SpreadMax > 0)
			{
				XYTripletSOA* ptrInCenter = vInCe.GetData();
				XYTripletSOA* ptrInLengthAngle = vInLa.GetData();
				// The order mirrors Points2Vector: X/Y input, Length/Angle input, first and second
				// point outputs, count, then the options flag.
				NativeOperations.Vector2Points(ptrInCenter, ptrInLengthAngle, ptrOutP1, ptrOutP2, SpreadMax, vOpt.IsThreaded());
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
