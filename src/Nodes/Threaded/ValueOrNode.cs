/*
 * Plugs NativeOperations.ValueOr into the shared ValueOperatorNode base as the threaded OR
 * (Boolean) node. The base is configured through three overrides: inputs marked dynamic, two
 * inputs by default, and the native function stored in FFunction.
 */
using System.ComponentModel.Composition;
using VVVV.PluginInterfaces.V1;//for vvvv related
using System;
using VVVV.Nodes;
 
namespace VVVV.Nodes.Threaded
{
  public class ValueOrNode: ValueOperatorNode, IPlugin
  {
    
    #region PluginInfo
    /// <summary>
    /// Frame 0 of the stack trace is this getter, so Namespace and Class name ValueOrNode.
    /// </summary>
    public static IPluginInfo PluginInfo
    {
        get 
        {
            IPluginInfo Info = new PluginInfo();
            
            Info.Name = "OR";
            Info.Category = "Boolean";
            Info.Version = "Threaded";
            Info.Help = "Multi core version of OR (Value)";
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
    	// Returns true, unlike ValueModNode, so the input set is marked dynamic; DefaultInputCount
    	// gives the starting two.
    	return true;		
    }
        
    protected override int DefaultInputCount() 
    {
    	return 2;		
    }	

    protected override void SetFunction()
    {
        // This is the one override that picks the operation; everything else comes from the base.
        FFunction = NativeOperations.ValueOr;
    }
	#endregion FireVVVV callbacks
      
  }

}
