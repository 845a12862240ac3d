/*
 * Declares six Value nodes (+, /, Max, Min, *, -), each subclassing ValueOperatorNode. They differ
 * only in metadata and in three overrides: whether inputs are dynamic, the starting input count,
 * and which NativeOperations routine is stored in the inherited FFunction. All six start with two
 * inputs, and Divide is the only one reporting non-dynamic inputs. Another operator follows the
 * same pattern with its own PluginInfo and routine.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Reflection;

using VVVV.PluginInterfaces.V1;
using System.Runtime.InteropServices;

namespace VVVV.Nodes.Threaded
{
	public class ValueAddNode : ValueOperatorNode, IPlugin
	{
		#region PluginInfo
		public static IPluginInfo PluginInfo
		{
			get
			{
				IPluginInfo info = new PluginInfo();
				info.Name = "+";
				info.Category = "Value";
				info.Version = "Threaded";
				info.Help = "Multi core version of + (Value)";
				info.Bugs = "";
				info.Credits = "";
				info.Warnings = "";
				info.Author = "prinodor";
				info.Tags = "garletra";

				// The stack frame lookup names the declaring class, so each subclass's getter
				// reports its own class rather than the base class.
				MethodBase method = new StackTrace(true).GetFrame(0).GetMethod();
				info.Namespace = method.DeclaringType.Namespace;
				info.Class = method.DeclaringType.Name;
				return info;
			}
		}
		#endregion PluginInfo

		 /// <summary>
		 /// U1 marshals the bool result as a single byte for the native side.
		 /// </summary>
		 [return: MarshalAs(UnmanagedType.U1)]
		 protected override bool AreInputsDynamic()
		 {
			return true;
		 }

		 /// <summary>
		 /// Two inputs to start, combined with the dynamic flag above.
		 /// </summary>
		 protected override int DefaultInputCount()
		 {
			 return 2;
		 }

		 protected override void SetFunction()
		 {
		 	// FFunction takes a method group, so it is a delegate field of the base; binding
		 	// ValueAdd here is the only thing that makes this node add.
		 	FFunction = NativeOperations.ValueAdd;
		 }
	}

	public class ValueDivideNode : ValueOperatorNode, IPlugin
	{
		#region PluginInfo
		public static IPluginInfo PluginInfo
		{
			get
			{
				IPluginInfo info = new PluginInfo();
				info.Name = "/";
				info.Category = "Value";
				info.Version = "Threaded";
				info.Help = "Multi core version of / (Value)";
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

		[return: MarshalAs(UnmanagedType.U1)]
		protected override bool AreInputsDynamic()
		{
			// Divide alone returns false here, unlike every other node in this file.
			return false;
		}
	 
		protected override int DefaultInputCount()
		{
			// Same starting count of two as its siblings, but paired with the non-dynamic setting
			// above.
			return 2;
		}

		protected override void SetFunction()
		{
			// Binds ValueDivide to the inherited delegate field.
			FFunction = NativeOperations.ValueDivide;
		}
	}

	public class ValueMaxNode : ValueOperatorNode, IPlugin
	{
		#region PluginInfo
		public static IPluginInfo PluginInfo
		{
			get
			{
				IPluginInfo info = new PluginInfo();
				info.Name = "Max";
				info.Category = "Value";
				info.Version = "Threaded";
				info.Help = "Multi core version of Max (Value)";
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

		[return: MarshalAs(UnmanagedType.U1)]
		protected override bool AreInputsDynamic()
		{
			// Dynamic, like Add, Min, Multiply and Subtract.
			return true;
		}

		protected override int DefaultInputCount()
		{
			return 2;
		}

		protected override void SetFunction()
		{
			// Max differs from its siblings only by this routine and its metadata.
			FFunction = NativeOperations.ValueMax;
		}
	}

	public class ValueMinNode : ValueOperatorNode, IPlugin
	{
		#region PluginInfo
		public static IPluginInfo PluginInfo
		{
			get
			{
				IPluginInfo info = new PluginInfo();
				info.Name = "Min";
				info.Category = "Value";
				info.Version = "Threaded";
				info.Help = "Multi core version of Min (Value)";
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

		[return: MarshalAs(UnmanagedType.U1)]
		protected override bool AreInputsDynamic()
		{
		 // Dynamic, like every node here except Divide.
		 return true;
		}

		protected override int DefaultInputCount()
		{
			return 2;
		}

		protected override void SetFunction()
		{
			// Binds ValueMin to the inherited FFunction delegate.
			FFunction = NativeOperations.ValueMin;
		}
	}

	public class ValueMultiplyNode : ValueOperatorNode, IPlugin
	{
		#region PluginInfo
		public static IPluginInfo PluginInfo
		{
			get
			{
				IPluginInfo info = new PluginInfo();
				info.Name = "*";
				info.Category = "Value";
				info.Version = "Threaded";
				info.Help = "Multi core version of * (Value)";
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

		[return: MarshalAs(UnmanagedType.U1)]
		protected override bool AreInputsDynamic()
		{
			// Dynamic, so the input count of two is only the starting value.
			return true;
		}

		protected override int DefaultInputCount()
		{
			return 2;
		}

		protected override void SetFunction()
		{
			// The method group ValueMultiply converts to the delegate type of FFunction.
			FFunction = NativeOperations.ValueMultiply;
		}
	}

	public class ValueSubtractNode : ValueOperatorNode, IPlugin
	{
		#region PluginInfo
		public static IPluginInfo PluginInfo
		{
			get
			{
				IPluginInfo info = new PluginInfo();
				info.Name = "-";
				info.Category = "Value";
				info.Version = "Threaded";
				info.Help = "Multi core version of - (Value)";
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

		[return: MarshalAs(UnmanagedType.U1)]
		protected override bool AreInputsDynamic()
		{
			// Dynamic, like Add, even though subtraction depends on operand order.
			return true;
		}

		protected override int DefaultInputCount()
		{
			return 2;
		}

		protected override void SetFunction()
		{
			// Binds ValueSubtract to FFunction, the last of the six routine choices in this file.
			FFunction = NativeOperations.ValueSubtract;
		}
	}
}
