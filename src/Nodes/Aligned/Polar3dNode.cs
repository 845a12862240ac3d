/*
 * Defines a vvvv plugin node that reads three input spreads, X, Y and Z, and writes three output
 * spreads, Pitch, Yaw and Length, through NativeOperations.Polar3d. SetPluginHost creates the pins
 * once. Each Evaluate then sizes the output to SpreadMax, fetches the input pointers and hands
 * both native buffers to the native call.
 */
using System;
using System.ComponentModel.Composition;

using VVVV.PluginInterfaces.V1;

namespace VVVV.Nodes.Aligned
{
    unsafe public class Polar3dNode : IPlugin
    {

        #region PluginInfo               
        /// <summary>
        /// Built anew on each read, and Namespace and Class are taken from the getter's own stack
        /// frame.
        /// </summary>
        public static IPluginInfo PluginInfo
        {
            get
            {
                IPluginInfo Info = new PluginInfo();

                Info.Name = "Polar";
                Info.Category = "3d";
                Info.Version = "Threaded";
                Info.Help = "Threaded version of Polar (3d)";
                Info.Bugs = "";
                Info.Credits = "";
                Info.Warnings = "";
                Info.Author = "nodesmith";
                Info.Tags = "garletra";

                //leave below as is
                System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);
                // Frame 0 is this getter, so its DeclaringType is Polar3dNode.
                System.Diagnostics.StackFrame sf = st.GetFrame(0);
                System.Reflection.MethodBase method = sf.GetMethod();
                Info.Namespace = method.DeclaringType.Namespace;
                Info.Class = method.DeclaringType.Name;
                return Info;   				
            }
        }
        
        #endregion region
        
        #region fields & pins
               
        private IPluginHost FHost;

        private XYZSOAInputPin vIn;
        private XYZSOAOutputPin vOut;
        private OperationOptionsInputPin vOpt;
        
        #endregion
        
       

        public virtual void SetPluginHost(IPluginHost Host)
        {
            FHost = Host;
            // With defaults 0, 0 and 1, an unconnected node reads the vector along Z.
            vIn = new XYZSOAInputPin(Host, "X", "Y", "Z", 0.0, 0.0, 1.0);
            vOpt = new OperationOptionsInputPin(Host,false);
            vOut = new XYZSOAOutputPin(FHost,"Pitch","Yaw","Length");
        }

    #region Configurate & configurate INs
        public virtual void Configurate(IPluginConfig Input)
        {
        }
    #endregion

    #region Evalutate (process data)
        public virtual void Evaluate(int SpreadMax)
        {
           XYZTripletSOA* inData;     
            // Called before the SpreadMax check, so with zero slices the outputs are still
            // resized, to empty.
            XYZTripletSOA* outData = vOut.GetData(SpreadMax);

            // With zero slices the input is not read and NativeOperations.Polar3d is not called.
            if (SpreadMax > 0)
            {
                inData = vIn.GetData();
                // The options pin decides whether NativeOperations.Polar3d runs threaded; the same
                // SpreadMax bounds both input and output buffers.
                NativeOperations.Polar3d(SpreadMax, inData, outData,vOpt.IsThreaded());
            }
        }
        #endregion

        public virtual bool AutoEvaluate
        {
            get { return false; }
        }
    }
}
