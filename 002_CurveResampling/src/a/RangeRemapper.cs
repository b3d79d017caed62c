using System;
using System.Collections.Generic;
using System.Linq;
using g4;

namespace a
{
    /// <summary>Maps a source mesh's values onto curves.</summary>
    public static class RangeRemapper
    {
        /// <summary>Turns per-triangle values into per-vertex values: the mean over each vertex's triangles.</summary>
        public static List<double> a(DMesh3 mesh, List<double> triangleValues)
        {
            throw new NotImplementedException();
        }

        public static class B
        {
            /// <summary>
            /// Resamples per-vertex (or per-triangle) mesh values onto the curve's vertices, one
            /// value per curve vertex; no values give an empty list.
            /// </summary>
            public static (List<double>, List<int>) A(DMesh3 mesh, List<double> values, PolyLine3d curve, List<double> curveB)
            {
                throw new NotImplementedException();
            }

            /// <summary>The value once per vertex of the polyline.</summary>
            public static IEnumerable<T> A<T>(PolyLine3d polyline, T value) => Enumerable.Repeat(value, polyline.VertexCount);
        }
    }

    public static class aO
    {
        /// <summary>
        /// Appends the vertices to the polyline in place; with skipJoint the first one is left out
        /// when it coincides with the polyline's last vertex.
        /// </summary>
        public static PolyLine3d A(PolyLine3d target, IEnumerable<Vector3d> vertices, bool skipJoint)
        {
            bool first = true;
            foreach (Vector3d vertex in vertices)
            {
                bool joint = first && target.VertexCount > 0 && (target[target.VertexCount - 1] - vertex).LengthSquared == 0;
                if (!(skipJoint && joint))
                    target.AppendVertex(vertex);
                first = false;
            }
            return target;
        }
    }

    public static class aH
    {
        public static (List<Vector3d>, List<Vector3d>) A(DMesh3 mesh, List<double> values, bool flag)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>The slicing steps, in the order SliceMeshComponent runs them.</summary>
    public static class aR
    {
        public static void A(am.a source, am.C options) => throw new NotImplementedException();

        public static (List<am.e>, List<List<am.d>>, List<double>, List<Vector3d>) A(am.a source, am.C options, DMeshAABBTree3 tree) => throw new NotImplementedException();

        public static (DMesh3, List<double>, List<List<int>>) A(DMesh3 mesh, List<List<am.d>> groups, List<double> values, List<double> levels, double tolerance, double snapTolerance) => throw new NotImplementedException();

        public static (DMesh3, List<DMesh3>, List<List<int>>) A(DMesh3 mesh, List<List<int>> groups, List<double> values, List<double> levels) => throw new NotImplementedException();

        public static List<am.F> a(am.a source, am.C options) => throw new NotImplementedException();

        public static List<am.f> A(List<am.F> faces, List<DMesh3> pieces, double tolerance) => throw new NotImplementedException();

        public static List<am.f> A(List<am.f> intersections, double tolerance) => throw new NotImplementedException();

        public static List<am.e> A(List<am.f> intersections) => throw new NotImplementedException();

        public static List<am.AnnotatedCurve> A(am.a source, List<am.f> intersections, am.C options) => throw new NotImplementedException();

        public static am.AnnotatedCurve A(am.AnnotatedCurve first) => throw new NotImplementedException();

        public static am.AnnotatedCurve A(am.a source, am.AnnotatedCurve last) => throw new NotImplementedException();
    }
}
