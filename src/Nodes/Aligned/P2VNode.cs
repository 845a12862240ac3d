/*
 * Runs the 2d Points2Vector operation natively: two XY point inputs produce an X/Y output pair and
 * a Length/Angle output pair per slice. SetPluginHost creates the pins and must run before
 * Evaluate. Evaluate sizes both outputs, then passes all four column pointers, the spread count
 * and the options flag to NativeOperations.Points2Vector.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using VVVV.PluginInterfaces.V1;

namespace VVVV.Nodes.Aligned
{
	public class P2VNode : IPlugin
	{
		#region fields & pins
		private IPluginHost FHost;

		XYSOAInputPin vIn1;

		XYSOAInputPin vIn2;

		XYSOAOutputPin vOutCe;

		XYSOAOutputPin vOutLa;

		private OperationOptionsInputPin vOpt;
		#endregion fields & pins

		#region PluginInfo
		public static IPluginInfo PluginInfo
		{
			get
			{
				IPluginInfo info = new PluginInfo();
				info.Name = "Points2Vector";
				info.Category = "2d";
				info.Version = "Threaded";
				info.Help = "Threaded version of Points2Vector (2d)";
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
		public P2VNode()
		{
		}
		#endregion constructor/destructor

		#region Plugin configuration
		public virtual void SetPluginHost(IPluginHost Host)
		{
			// Set first, because the pin constructors below use FHost and Host interchangeably.
			FHost = Host;
			//initialize inputs and outputs
			vIn1 = new XYSOAInputPin(Host, "X1", "Y1");
			vIn2 = new XYSOAInputPin(FHost, "X2", "Y2");

			vOpt = new OperationOptionsInputPin(Host, false);

			vOutCe = new XYSOAOutputPin(FHost, "X", "Y");
			vOutLa = new XYSOAOutputPin(FHost, "Length", "Angle");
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
			// Both outputs are requested at SpreadMax before the zero check; the inputs are read
			// only when there is at least one slice.
			XYTripletSOA* ptrOutCenter = vOutCe.GetData(SpreadMax);
			XYTripletSOA* ptrOutLengthAngle = vOutLa.GetData(SpreadMax);
			if (SpreadMax > 0)
			{
				XYTripletSOA* ptrIn1 = vIn1.GetData();
				XYTripletSOA* ptrIn2 = vIn2.GetData();
				// Unlike Cartesian3d, the pointers come first and the count follows them: first
				// and second inputs, then the X/Y and Length/Angle outputs.
				NativeOperations.Points2Vector(ptrIn1, ptrIn2, ptrOutCenter, ptrOutLengthAngle, SpreadMax, vOpt.IsThreaded());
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
