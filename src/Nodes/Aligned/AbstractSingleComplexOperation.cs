/*
 * Base class for nodes that take one complex spread and produce one real output spread. The
 * complex input comes in as separate real and imaginary values through an XYSOAInputPin.
 * SetPluginHost builds that input, an options pin without SSE, and the output. Evaluate sizes the
 * output to SpreadMax and calls the subclass's DoEvaluate only when there is at least one slice.
 */
using System.ComponentModel.Composition;
using VVVV.PluginInterfaces.V1;



namespace VVVV.Nodes.Aligned
{
    public abstract class AbstractSingleComplexOperation : IPlugin
    {
        protected IPluginHost FHost;
        protected XYSOAInputPin vIn;
        protected OperationOptionsInputPin vOpt;
        protected IValueOut vOut;
        protected abstract void DoEvaluate(int SpreadMax);
        public AbstractSingleComplexOperation()
        {
        }

        public virtual void SetPluginHost(IPluginHost Host)
        {
            this.FHost = Host;

            vIn = new XYSOAInputPin(Host, "Input Real", "Input Imaginary");
            vOpt = new OperationOptionsInputPin(Host, false);
            FHost.CreateValueOutput("Output",
                                    1,
                                    null,
                                    TSliceMode.Dynamic,
                                    TPinVisibility.True,
                                    out vOut);

            vOut.SetSubType(double.MinValue, double.MaxValue, 0.01, 0.0, false, false, false);
        }

        public virtual void Configurate(IPluginConfig Input)
        {
        }

        public virtual void Evaluate(int SpreadMax)
        {
            vOut.SliceCount = SpreadMax;
            // The output is resized before DoEvaluate so the subclass can write SpreadMax values.
            // When there are zero slices, the output is simply emptied and DoEvaluate is skipped.
            if (SpreadMax > 0) DoEvaluate(SpreadMax);
        }

        public virtual bool AutoEvaluate
        {
            get
            {
                return false;
            }
        }



    }
}
