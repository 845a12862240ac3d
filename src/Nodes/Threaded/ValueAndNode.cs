/*
 * Registers a Boolean AND node whose per-slice work is NativeOperations.ValueAnd, chosen in
 * SetFunction. The ValueOperatorNode base is told that inputs are dynamic and that they start at
 * two.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Reflection;

using VVVV.PluginInterfaces.V1;
using System.Runtime.InteropServices;

namespace VVVV.Nodes.Threaded
{
	public class ValueAndNode : ValueOperatorNode, IPlugin
	{
		#region PluginInfo
		public static IPluginInfo PluginInfo
		{
			get
			{
				IPluginInfo info = new PluginInfo();
				info.Name = "AND";
				info.Category = "Boolean";
				info.Version = "Threaded";
				info.Help = "Multi core version of AND (Value)";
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
		/// U1 marshals the returned bool as a single byte, the size a native bool uses.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		protected override bool AreInputsDynamic()
		{
			return true;
		}

		protected override int DefaultInputCount()
		{
			// Starting input count, used together with the dynamic setting above.
			return 2;
		}

		protected override void SetFunction()
		{
			// FFunction takes a method group, so it is a delegate field of the base; this binds
			// ValueAnd to it.
			FFunction = NativeOperations.ValueAnd;
		}
	}
}
