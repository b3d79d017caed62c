using System.Collections.Generic;
using g4;

namespace a.am
{
    /// <summary>A slicing face: one level of the values and the points where it crosses the mesh.</summary>
    public class F
    {
        public F(int index, double level, List<Vector3d> points)
        {
            Index = index;
            Level = level;
            Points = points;
        }

        public int Index { get; }
        public double Level { get; }
        public List<Vector3d> Points { get; }
    }
}
