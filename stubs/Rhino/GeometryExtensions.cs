// Stand-in for the RhinoCommon members that Rhino3dm lacks (Rhino is the host, not served):
// Curve.GetLength, Curve.DivideByCount and Mesh.ClosestPoint, as extension methods over
// Rhino3dm's types, doing the real geometry.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rhino.Geometry
{
    public static class CurveExtensions
    {
        /// <summary>Samples taken along a curve that is not a polyline.</summary>
        private const int Samples = 256;

        public static double GetLength(this Curve curve)
        {
            // The length is the sum of chord lengths over the polyline, or over 256 samples of any
            // other curve, so on a curved span it comes out slightly short, unlike RhinoCommon,
            // which measures the curve itself.
            List<Point3d> points = Approximate(curve, out _);
            double length = 0;
            for (int i = 1; i < points.Count; i++)
                length += points[i - 1].DistanceTo(points[i]);
            return length;
        }

        /// <summary>
        /// Divides the curve into count pieces of equal length and returns the curve parameters of
        /// the division points; with includeEnds the start and end are among them (a closed curve
        /// does not repeat its start).
        /// </summary>
        public static double[] DivideByCount(this Curve curve, int count, bool includeEnds, out Point3d[] points)
        {
            List<Point3d> vertices = Approximate(curve, out Func<int, double, double> parameterAt);
            var lengths = new List<double> { 0 };
            for (int i = 1; i < vertices.Count; i++)
                lengths.Add(lengths[i - 1] + vertices[i - 1].DistanceTo(vertices[i]));
            double total = lengths[lengths.Count - 1];
            bool closed = curve.IsClosed;
            var result = new List<Point3d>();
            var parameters = new List<double>();
            int last = closed ? count - 1 : count;
            for (int i = includeEnds ? 0 : 1; i <= (includeEnds ? last : count - 1); i++)
            {
                double target = total * i / count;
                int segment = 0;
                while (segment < vertices.Count - 2 && lengths[segment + 1] < target)
                    segment++;
                double span = lengths[segment + 1] - lengths[segment];
                double fraction = span > 0 ? Math.Clamp((target - lengths[segment]) / span, 0, 1) : 0;
                Point3d a = vertices[segment], b = vertices[segment + 1];
                // The point is interpolated along the chord between two samples, so on a curved
                // span it can lie slightly off the curve, unlike RhinoCommon, whose division
                // points lie on the curve.
                result.Add(a + (b - a) * fraction);
                parameters.Add(parameterAt(segment, fraction));
            }
            points = result.ToArray();
            return parameters.ToArray();
        }

        private static List<Point3d> Approximate(Curve curve, out Func<int, double, double> parameterAt)
        {
            if (curve.TryGetPolyline(out Polyline polyline))
            {
                Interval domain = curve.Domain;
                int segments = Math.Max(1, polyline.Count - 1);
                parameterAt = (segment, fraction) => domain.T0 + (segment + fraction) * (domain.T1 - domain.T0) / segments;
                return polyline.ToList();
            }
            Interval span = curve.Domain;
            parameterAt = (segment, fraction) => span.T0 + (segment + fraction) * (span.T1 - span.T0) / Samples;
            return Enumerable.Range(0, Samples + 1).Select(i => curve.PointAt(span.T0 + (span.T1 - span.T0) * i / Samples)).ToList();
        }
    }

    public static class MeshExtensions
    {
        /// <summary>The point on the mesh's faces nearest to the given point.</summary>
        public static Point3d ClosestPoint(this Mesh mesh, Point3d point)
        {
            Point3d best = Point3d.Unset;
            double bestDistance = double.MaxValue;
            for (int i = 0; i < mesh.Faces.Count; i++)
            {
                MeshFace face = mesh.Faces[i];
                var triangles = face.IsQuad ? new[] { (face.A, face.B, face.C), (face.A, face.C, face.D) } : new[] { (face.A, face.B, face.C) };
                foreach (var (a, b, c) in triangles)
                {
                    Point3d candidate = ClosestOnTriangle(point, mesh.Vertices[a], mesh.Vertices[b], mesh.Vertices[c]);
                    double distance = candidate.DistanceToSquared(point);
                    if (distance < bestDistance)
                    {
                        bestDistance = distance;
                        best = candidate;
                    }
                }
            }
            return best;
        }

        private static Point3d ClosestOnTriangle(Point3d p, Point3d a, Point3d b, Point3d c)
        {
            Vector3d ab = b - a, ac = c - a, ap = p - a;
            double d1 = ab * ap, d2 = ac * ap;
            if (d1 <= 0 && d2 <= 0) return a;
            Vector3d bp = p - b;
            double d3 = ab * bp, d4 = ac * bp;
            if (d3 >= 0 && d4 <= d3) return b;
            double vc = d1 * d4 - d3 * d2;
            if (vc <= 0 && d1 >= 0 && d3 <= 0) return a + ab * (d1 / (d1 - d3));
            Vector3d cp = p - c;
            double d5 = ab * cp, d6 = ac * cp;
            if (d6 >= 0 && d5 <= d6) return c;
            double vb = d5 * d2 - d1 * d6;
            if (vb <= 0 && d2 >= 0 && d6 <= 0) return a + ac * (d2 / (d2 - d6));
            double va = d3 * d6 - d5 * d4;
            if (va <= 0 && d4 - d3 >= 0 && d5 - d6 >= 0) return b + (c - b) * ((d4 - d3) / ((d4 - d3) + (d5 - d6)));
            double denominator = 1 / (va + vb + vc);
            return a + ab * (vb * denominator) + ac * (vc * denominator);
        }
    }
}
