using System.Collections.Generic;
using g4;

namespace a.am
{
    /// <summary>
    /// The slicing options. The defaults leave the values as they are and add nothing.
    /// </summary>
    public class C
    {
        /// <summary>The factor the values are scaled by before slicing: layers per unit of value.</summary>
        public double iN = 1.0;
        /// <summary>Reverses the plain intersection curves.</summary>
        public bool iq;
        /// <summary>Adds the start extension as the first curve.</summary>
        public bool il;
        /// <summary>Appends the end extension to the last curve.</summary>
        public bool iM;
    }

    /// <summary>One crossing of a mesh edge with a level.</summary>
    public class d
    {
        public int Edge;
        /// <summary>Where along the edge, 0 at its first vertex and 1 at its second.</summary>
        public double T;
        public double Level;
        public Vector3d Point;
    }

    /// <summary>A curve: a polyline, closed when its last vertex repeats its first.</summary>
    public class e
    {
        private readonly PolyLine3d polyline;

        public e(PolyLine3d polyline) { this.polyline = polyline; }

        public PolyLine3d A() => polyline;

        /// <summary>Reverses the curve's direction in place.</summary>
        public void H() => polyline.Reverse();
    }

    /// <summary>The curves where one face meets one piece of the cut mesh.</summary>
    public class f
    {
        private readonly List<e> curves;

        public f(int level, int piece, List<e> curves)
        {
            Level = level;
            Piece = piece;
            this.curves = curves;
        }

        /// <summary>The index of the level (and face) the curves lie on.</summary>
        public int Level { get; }
        public int Piece { get; }

        public List<e> a() => curves;
    }
}
