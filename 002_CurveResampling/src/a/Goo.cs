using Grasshopper.Kernel.Types;

namespace a
{
    /// <summary>An annotated curve as Grasshopper data.</summary>
    public class AnnotatedCurveGoo : GH_Goo<am.AnnotatedCurve>
    {
        public AnnotatedCurveGoo(am.AnnotatedCurve value) : base(value) { }
    }

    /// <summary>A slicing source as Grasshopper data.</summary>
    public class ax : GH_Goo<am.a>
    {
        public ax(am.a value) : base(value) { }
    }

    /// <summary>A slicing face as Grasshopper data (a diagnostic output).</summary>
    public class aX : GH_Goo<am.F>
    {
        public aX(am.F value) : base(value) { }
    }
}
