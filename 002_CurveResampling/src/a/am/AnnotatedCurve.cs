using System.Collections.Generic;
using System.Linq;
using g4;

namespace a.am
{
    /// <summary>
    /// The lists of an annotated curve and their setters. The setters named A sit here, in the base
    /// class, because AnnotatedCurve nests a type named A (a class can't hold both).
    /// </summary>
    public abstract class AnnotatedCurveData
    {
        protected PolyLine3d polyline = new PolyLine3d();
        protected List<double> volumes = new List<double>();
        protected List<double> referenceHeights = new List<double>();
        protected List<double> speeds = new List<double>();
        protected List<double> slews = new List<double>();
        protected List<double> flows = new List<double>();
        protected List<double> pressures = new List<double>();
        protected List<double> tiltFront = new List<double>();
        protected List<double> tiltSide = new List<double>();
        protected List<double> plies = new List<double>();
        protected List<double> tips = new List<double>();
        protected List<double> scales = new List<double>();
        protected List<double> angles = new List<double>();
        protected List<double> colours = new List<double>();
        protected List<double> slopes = new List<double>();

        /// <summary>How the curve is laid; every slicer output is a lap.</summary>
        public AnnotatedCurve.A Mode { get; protected set; }

        public void A(PolyLine3d value) => polyline = value;
        public void A(List<double> value) => slews = value;
        public void A(AnnotatedCurve.A value) => Mode = value;
        public void a(List<double> value) => speeds = value;
        public void C(List<double> value) => volumes = value;
        public void d(List<double> value) => tiltFront = value;
        public void E(List<double> value) => tiltSide = value;
        public void e(List<double> value) => plies = value;
        public void F(List<double> value) => tips = value;
        public void f(List<double> value) => referenceHeights = value;
        public void H(List<double> value) => pressures = value;
        public void I(List<double> value) => colours = value;
        public void i(List<double> value) => slopes = value;
        public void J(List<double> value) => angles = value;
        public void j(List<double> value) => flows = value;
        public void K(List<double> value) => scales = value;
    }

    /// <summary>
    /// A polyline with per-vertex lists (a, d, H, C, b, l, F, f, G, g, h) and per-segment lists
    /// (J, I, j, k). Getters hand out the stored lists, so a caller may grow them in place.
    /// </summary>
    public class AnnotatedCurve : AnnotatedCurveData
    {
        public enum A { LAP }

        public PolyLine3d a() => polyline;
        public List<double> d() => volumes;
        public List<double> H() => referenceHeights;
        public List<double> C() => speeds;
        public List<double> b() => slews;
        public List<double> l() => flows;
        public List<double> J() => pressures;
        public List<double> F() => tiltFront;
        public List<double> f() => tiltSide;
        public List<double> G() => plies;
        public List<double> g() => tips;
        public List<double> h() => scales;
        public List<double> I() => angles;
        public List<double> j() => colours;
        public List<double> k() => slopes;

        /// <summary>A new curve holding copies of the polyline and every list.</summary>
        public AnnotatedCurve O()
        {
            static List<double> Copy(List<double> list) => list?.ToList();
            var copy = new AnnotatedCurve
            {
                polyline = polyline == null ? null : new PolyLine3d(polyline),
                volumes = Copy(volumes), referenceHeights = Copy(referenceHeights), speeds = Copy(speeds),
                slews = Copy(slews), flows = Copy(flows), pressures = Copy(pressures),
                tiltFront = Copy(tiltFront), tiltSide = Copy(tiltSide), plies = Copy(plies), tips = Copy(tips),
                scales = Copy(scales), angles = Copy(angles), colours = Copy(colours), slopes = Copy(slopes),
            };
            copy.Mode = Mode;
            return copy;
        }
    }
}
