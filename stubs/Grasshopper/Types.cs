// Stand-in for Grasshopper's goo types (the host program, not served): wrappers around one value.
using Rhino.Geometry;

namespace Grasshopper.Kernel.Types
{
    public interface IGH_Goo
    {
        /// <summary>The wrapped value, as a script or a data access reads it.</summary>
        object ScriptVariable();
    }

    public abstract class GH_Goo<T> : IGH_Goo
    {
        protected GH_Goo() { }
        protected GH_Goo(T value) { Value = value; }

        public virtual T Value { get; set; }

        public virtual object ScriptVariable() => Value;
    }

    public class GH_Number : GH_Goo<double> { public GH_Number(double value) : base(value) { } }

    public class GH_Integer : GH_Goo<int> { public GH_Integer(int value) : base(value) { } }

    public class GH_String : GH_Goo<string> { public GH_String(string value) : base(value) { } }

    public class GH_Vector : GH_Goo<Vector3d> { public GH_Vector(Vector3d value) : base(value) { } }

    public class GH_Curve : GH_Goo<Curve> { public GH_Curve(Curve value) : base(value) { } }

    public class GH_Point : GH_Goo<Point3d> { public GH_Point(Point3d value) : base(value) { } }

    public class GH_Mesh : GH_Goo<Mesh> { public GH_Mesh(Mesh value) : base(value) { } }

    /// <summary>Holds any value that has no goo type of its own.</summary>
    public class GH_ObjectWrapper : GH_Goo<object> { public GH_ObjectWrapper(object value) : base(value) { } }
}
