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
            var sums = new double[mesh.MaxVertexID];
            var counts = new int[mesh.MaxVertexID];
            int order = 0;
            foreach (int triangle in mesh.TriangleIndices())
            {
                Index3i corners = mesh.GetTriangle(triangle);
                foreach (int vertex in new[] { corners.a, corners.b, corners.c })
                {
                    sums[vertex] += triangleValues[order];
                    counts[vertex]++;
                }
                order++;
            }
            return sums.Select((sum, vertex) => counts[vertex] > 0 ? sum / counts[vertex] : 0.0).ToList();
        }

        public static class B
        {
            /// <summary>
            /// Resamples per-vertex (or per-triangle) mesh values onto the curve's vertices, one
            /// value per curve vertex; no values give an empty list. Per-vertex values are
            /// interpolated at the nearest point of the nearest triangle, per-triangle values are
            /// taken from it; Item2 holds that triangle for each curve vertex. curveB is not needed.
            /// </summary>
            public static (List<double>, List<int>) A(DMesh3 mesh, List<double> values, PolyLine3d curve, List<double> curveB)
            {
                var resampled = new List<double>();
                var nearestTriangles = new List<int>();
                if (values == null || values.Count == 0)
                    return (resampled, nearestTriangles);
                bool perVertex = values.Count == mesh.VertexCount;
                List<int> triangles = mesh.TriangleIndices().ToList();
                foreach (Vector3d point in curve)
                {
                    int nearest = 0;
                    Vector3d nearestWeights = Vector3d.Zero;
                    double nearestDistance = double.MaxValue;
                    for (int order = 0; order < triangles.Count; order++)
                    {
                        Index3i corners = mesh.GetTriangle(triangles[order]);
                        Vector3d a = mesh.GetVertex(corners.a), b = mesh.GetVertex(corners.b), c = mesh.GetVertex(corners.c);
                        Vector3d weights = NearestWeights(a, b, c, point);
                        double distance = (weights.x * a + weights.y * b + weights.z * c - point).Length;
                        if (distance < nearestDistance)
                        {
                            nearest = order;
                            nearestWeights = weights;
                            nearestDistance = distance;
                        }
                    }
                    Index3i nearestCorners = mesh.GetTriangle(triangles[nearest]);
                    resampled.Add(perVertex
                        ? nearestWeights.x * values[nearestCorners.a] + nearestWeights.y * values[nearestCorners.b] + nearestWeights.z * values[nearestCorners.c]
                        : values[nearest]);
                    nearestTriangles.Add(triangles[nearest]);
                }
                return (resampled, nearestTriangles);
            }

            /// <summary>The barycentric weights (of a, b, c) of the triangle's point nearest p.</summary>
            private static Vector3d NearestWeights(Vector3d a, Vector3d b, Vector3d c, Vector3d p)
            {
                Vector3d ab = b - a, ac = c - a, ap = p - a;
                double abab = ab.Dot(ab), abac = ab.Dot(ac), acac = ac.Dot(ac), apab = ap.Dot(ab), apac = ap.Dot(ac);
                double determinant = abab * acac - abac * abac;
                if (determinant > 0)
                {
                    double v = (acac * apab - abac * apac) / determinant, w = (abab * apac - abac * apab) / determinant;
                    if (v >= 0 && w >= 0 && v + w <= 1)
                        return new Vector3d(1 - v - w, v, w);
                }
                // Outside the triangle the nearest point lies on one of its edges.
                Vector3d[] corners = { a, b, c };
                Vector3d best = Vector3d.Zero;
                double bestDistance = double.MaxValue;
                for (int i = 0; i < 3; i++)
                {
                    Vector3d start = corners[i], edge = corners[(i + 1) % 3] - start;
                    double t = edge.LengthSquared > 0 ? Math.Clamp((p - start).Dot(edge) / edge.LengthSquared, 0, 1) : 0;
                    double distance = (start + t * edge - p).Length;
                    if (distance < bestDistance)
                    {
                        bestDistance = distance;
                        var weights = new double[3];
                        weights[i] = 1 - t;
                        weights[(i + 1) % 3] = t;
                        best = new Vector3d(weights[0], weights[1], weights[2]);
                    }
                }
                return best;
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
}
