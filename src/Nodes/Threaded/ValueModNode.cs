/*
 * Plugs NativeOperations.ValueMod into the shared ValueOperatorNode base as the threaded Mod
 * (Value) node. The base is configured through three overrides: a fixed input count, two inputs by
 * default, and the native function stored in FFunction.
 */
using System.ComponentModel.Composition;
using VVVV.PluginInterfaces.V1;//for vvvv related
using System;
using VVVV.Nodes;
 
namespace VVVV.Nodes.Threaded
{
  public class ValueModNode: ValueOperatorNode, IPlugin
  {
    
    #region PluginInfo
    /// <summary>
    /// Frame 0 of the stack trace is this getter, so Namespace and Class name ValueModNode.
    /// </summary>
    public static IPluginInfo PluginInfo
    {
        get 
        {
            IPluginInfo Info = new PluginInfo();
            
            Info.Name = "Mod";
            Info.Category = "Value";
            Info.Version = "Threaded";
            Info.Help = "Multi core version of Mod (Value)";
            Info.Bugs = "";
            Info.Credits = "";
            Info.Warnings = "";
            Info.Author = "nodesmith";
            Info.Tags = "garletra";
                       
            //leave below as is
            System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);
            System.Diagnostics.StackFrame sf = st.GetFrame(0);
            System.Reflection.MethodBase method = sf.GetMethod();
            Info.Namespace = method.DeclaringType.Namespace;
            Info.Class = method.DeclaringType.Name;
            return Info;
        }
    }
    #endregion
    
    #region FireVVVV callbacks
    protected override bool AreInputsDynamic() 
    {
    	// Returns false, unlike ValueOrNode, so this node keeps a fixed input set.
    	return false;		
    }
        
    protected override int DefaultInputCount() 
    {
    	return 2;		
    }	

    protected override void SetFunction()
    {
        // This is the one override that picks the operation; everything else comes from the base.
        FFunction = NativeOperations.ValueMod;
    }
	#endregion FireVVVV callbacks
      
  }

}
