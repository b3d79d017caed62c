// Stand-in for geometry3Sharp (namespace g4), which is not served: a small working replacement
// with only the members this project calls, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace g4
{
    public struct Vector3d
    {
        public double x, y, z;

        public Vector3d(double x, double y, double z) { this.x = x; this.y = y; this.z = z; }

        public static readonly Vector3d Zero = new Vector3d(0, 0, 0);
        public static readonly Vector3d AxisX = new Vector3d(1, 0, 0);
        public static readonly Vector3d AxisY = new Vector3d(0, 1, 0);
        public static readonly Vector3d AxisZ = new Vector3d(0, 0, 1);

        public double LengthSquared => x * x + y * y + z * z;
        public double Length => Math.Sqrt(LengthSquared);

        /// <summary>A unit-length copy; the zero vector stays zero.</summary>
        public Vector3d Normalized { get { double length = Length; return length > 0 ? this * (1 / length) : Zero; } }

        /// <summary>Makes this vector unit length (the zero vector stays zero) and returns its old length.</summary>
        public double Normalize()
        {
            double length = Length;
            this = Normalized;
            return length;
        }

        public double Dot(Vector3d v) => x * v.x + y * v.y + z * v.z;
        public static double Dot(Vector3d a, Vector3d b) => a.Dot(b);
        public Vector3d Cross(Vector3d v) => new Vector3d(y * v.z - z * v.y, z * v.x - x * v.z, x * v.y - y * v.x);

        /// <summary>The angle between two vectors in degrees, 0..180.</summary>
        public static double AngleD(Vector3d a, Vector3d b)
        {
            double cos = a.Normalized.Dot(b.Normalized);
            return Math.Acos(Math.Clamp(cos, -1.0, 1.0)) * 180.0 / Math.PI;
        }

        public static Vector3d operator +(Vector3d a, Vector3d b) => new Vector3d(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3d operator -(Vector3d a, Vector3d b) => new Vector3d(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3d operator -(Vector3d a) => new Vector3d(-a.x, -a.y, -a.z);
        public static Vector3d operator *(double s, Vector3d a) => new Vector3d(s * a.x, s * a.y, s * a.z);
        public static Vector3d operator *(Vector3d a, double s) => s * a;
        public static Vector3d operator /(Vector3d a, double s) => new Vector3d(a.x / s, a.y / s, a.z / s);

        public override string ToString() => $"{x:F6} {y:F6} {z:F6}";
    }

    public struct Index2i
    {
        public int a, b;
        public Index2i(int a, int b) { this.a = a; this.b = b; }
    }

    public struct Index3i
    {
        public int a, b, c;
        public Index3i(int a, int b, int c) { this.a = a; this.b = b; this.c = c; }
    }

    public struct AxisAlignedBox3d
    {
        public Vector3d Min, Max;

        public AxisAlignedBox3d(Vector3d min, Vector3d max) { Min = min; Max = max; }

        public Vector3d Center => 0.5 * (Min + Max);
        public double Width => Math.Max(0, Max.x - Min.x);
        public double Height => Math.Max(0, Max.y - Min.y);
        public double Depth => Math.Max(0, Max.z - Min.z);
    }

    /// <summary>A segment stored as centre, unit direction and half-length (Extent).</summary>
    public struct Segment3d
    {
        public Vector3d Center, Direction;
        public double Extent;

        public Segment3d(Vector3d p0, Vector3d p1)
        {
            Center = 0.5 * (p0 + p1);
            Direction = (p1 - p0).Normalized;
            Extent = 0.5 * (p1 - p0).Length;
        }

        public Vector3d P0 => Center - Extent * Direction;
        public Vector3d P1 => Center + Extent * Direction;

        /// <summary>t runs from -Extent (P0) through 0 (the centre) to Extent (P1).</summary>
        public Vector3d PointAt(double t) => Center + t * Direction;

        /// <summary>The centred parameter of the nearest point, clamped to -Extent..Extent.</summary>
        public double Project(Vector3d p) => Math.Clamp((p - Center).Dot(Direction), -Extent, Extent);
    }

    public class PolyLine3d : IEnumerable<Vector3d>
    {
        protected List<Vector3d> vertices = new List<Vector3d>();

        public PolyLine3d() { }
        public PolyLine3d(PolyLine3d copy) { vertices = new List<Vector3d>(copy.vertices); }
        public PolyLine3d(IEnumerable<Vector3d> points) { vertices = new List<Vector3d>(points); }

        public Vector3d this[int i] { get => vertices[i]; set => vertices[i] = value; }
        public int VertexCount => vertices.Count;
        public IReadOnlyList<Vector3d> Vertices => vertices.AsReadOnly();

        public void AppendVertex(Vector3d v) => vertices.Add(v);
        public void Reverse() => vertices.Reverse();

        public IEnumerable<Segment3d> SegmentItr()
        {
            for (int i = 0; i + 1 < vertices.Count; i++)
                yield return new Segment3d(vertices[i], vertices[i + 1]);
        }

        public IEnumerator<Vector3d> GetEnumerator() => vertices.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>A polyline curve; a closed one has a last segment from the last vertex to the first.</summary>
    public class DCurve3
    {
        private readonly List<Vector3d> vertices;

        public DCurve3(IEnumerable<Vector3d> points, bool closed)
        {
            vertices = new List<Vector3d>(points);
            Closed = closed;
        }

        public bool Closed { get; }
        public int VertexCount => vertices.Count;
        public int SegmentCount => Closed ? vertices.Count : Math.Max(0, vertices.Count - 1);
        public Vector3d this[int i] => vertices[i];
        public IReadOnlyList<Vector3d> Vertices => vertices.AsReadOnly();

        public Vector3d GetVertex(int i) => vertices[i];

        public Segment3d GetSegment(int i) => new Segment3d(vertices[i], vertices[(i + 1) % vertices.Count]);

        /// <summary>
        /// Squared distance to the nearest point; segment gets its index and t its centred parameter
        /// on that segment (see Segment3d.PointAt). The first nearest segment wins a tie.
        /// </summary>
        public double DistanceSquared(Vector3d p, out int segment, out double t)
        {
            segment = 0;
            t = 0;
            if (vertices.Count == 1)
                return (p - vertices[0]).LengthSquared;
            double best = double.MaxValue;
            for (int i = 0; i < SegmentCount; i++)
            {
                Segment3d seg = GetSegment(i);
                double param = seg.Project(p);
                double distance = (seg.PointAt(param) - p).LengthSquared;
                if (distance < best)
                {
                    best = distance;
                    segment = i;
                    t = param;
                }
            }
            return best;
        }
    }
}
