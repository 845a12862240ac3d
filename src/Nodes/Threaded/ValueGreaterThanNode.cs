/*
 * Registers a > node in the Value category that delegates its per-slice comparison to
 * NativeOperations.ValueGreaterThan through SetFunction. The ValueOperatorNode base is told that
 * inputs are dynamic and start at two.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Reflection;

using VVVV.PluginInterfaces.V1;
using System.Runtime.InteropServices;

namespace VVVV.Nodes.Threaded
{
	public class ValueGreaterThanNode : ValueOperatorNode, IPlugin
	{
		#region PluginInfo
		public static IPluginInfo PluginInfo
		{
			get
			{
				IPluginInfo info = new PluginInfo();
				info.Name = ">";
				info.Category = "Value";
				info.Version = "Threaded";
				info.Help = "Multi core version of > (Value)";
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

		/// <summary>
		/// The bool result is marshalled as a single byte for the native side.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		protected override bool AreInputsDynamic()
		{
			return true;
		}

		protected override int DefaultInputCount()
		{
			// Two inputs to begin with, alongside the dynamic flag above.
			return 2;
		}

		protected override void SetFunction()
		{
			// Binds the native routine to the inherited FFunction delegate field.
			FFunction = NativeOperations.ValueGreaterThan;
		}
	}
}
