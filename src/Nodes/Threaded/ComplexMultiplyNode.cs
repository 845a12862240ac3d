/*
 * Registers the complex * node on top of AbstractComplexOperation. Pins and evaluation are
 * inherited; the class only chooses NativeOperations.ComplexMultiply as the pairwise function,
 * enables a user-set operand count, and names 2 as the fixed count.
 */
namespace VVVV.Nodes.Threaded
{
    #region usings
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics;
    using VVVV.PluginInterfaces.V1;
    using VVVV.Nodes;
    #endregion usings
    public partial class ComplexMultiplyNode : AbstractComplexOperation, IPlugin
    {

            /// <summary>
            /// Registration data for the host. Namespace and Class are read from the declaring type
            /// of this getter on stack frame 0 rather than written out.
            /// </summary>
            static public IPluginInfo PluginInfo
            {
                get
                {
                    var pluginInfo = new PluginInfo();

                    //category (help graph)
                    pluginInfo.Name = "*";
                    pluginInfo.Category = "Complex";
                    pluginInfo.Version = "Threaded";
                    pluginInfo.Help = "Threaded version of * (Complex)";
                    pluginInfo.Bugs = "";
                    pluginInfo.Credits = "";
                    pluginInfo.Warnings = "";

                    //leave below as is
                    System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);
                    System.Diagnostics.StackFrame sf = st.GetFrame(0);
                    System.Reflection.MethodBase method = sf.GetMethod();
                    pluginInfo.Namespace = method.DeclaringType.Namespace;
                    pluginInfo.Class = method.DeclaringType.Name;
                    //end

                    pluginInfo.Author = "prinodor";
                    pluginInfo.Tags = "garletra";

                    return pluginInfo;
                }


        }
        #region fields & pins
        #endregion fields & pins

        public ComplexMultiplyNode()
        {
        }

        protected override bool AreInputsDynamic()
        {
            // A dynamic operand count means the base builds pins from the Input Count config, and
            // the value of 2 below goes unused.
            return true;
        
        }

        protected override int DefaultInputCount()
        {
            return 2;
        }

        protected override void SetFunction()
        {
            // Assigned inside SetPluginHost before the operand pins are created, so FFunction is
            // set before any evaluation.
            FFunction = NativeOperations.ComplexMultiply;
        }
    }
}
