// Stand-in for geometry3Sharp (namespace g4), which is not served: a small working triangle mesh
// with edge topology, written from this project's callers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace g4
{
    public class DMesh3
    {
        public const int InvalidID = -1;
        public const int NonManifoldID = -2;

        private readonly List<Vector3d> vertices = new List<Vector3d>();
        private readonly List<Index3i> triangles = new List<Index3i>();
        private readonly List<int> groups = new List<int>();
        private readonly List<Index2i> edgeVertices = new List<Index2i>();
        private readonly List<Index2i> edgeTriangles = new List<Index2i>();
        private readonly Dictionary<(int, int), int> edgeLookup = new Dictionary<(int, int), int>();

        /// <summary>
        /// The flags are ignored: this mesh keeps no vertex normals, colours or UVs, unlike
        /// geometry3Sharp, which stores each that is asked for.
        /// </summary>
        public DMesh3(bool bWantNormals = true, bool bWantColors = false, bool bWantUVs = false, bool bWantTriGroups = false) { }

        /// <summary>A copy (nothing is ever removed from a mesh here, so every copy is compact).</summary>
        public DMesh3(DMesh3 copy, bool bCompact = false)
        {
            vertices.AddRange(copy.vertices);
            for (int t = 0; t < copy.triangles.Count; t++)
                AppendTriangle(copy.triangles[t], copy.groups[t]);
        }

        public int VertexCount => vertices.Count;
        public int TriangleCount => triangles.Count;
        public int MaxVertexID => vertices.Count;

        public int AppendVertex(Vector3d v)
        {
            vertices.Add(v);
            return vertices.Count - 1;
        }

        public int AppendTriangle(int a, int b, int c, int gid = -1) => AppendTriangle(new Index3i(a, b, c), gid);

        /// <summary>
        /// Adds a triangle; gives InvalidID for a bad or repeated vertex and NonManifoldID when an
        /// edge already has two triangles or the same direction (then nothing is added).
        /// </summary>
        public int AppendTriangle(Index3i tv, int gid = -1)
        {
            if (!IsVertex(tv.a) || !IsVertex(tv.b) || !IsVertex(tv.c) || tv.a == tv.b || tv.b == tv.c || tv.a == tv.c)
                return InvalidID;
            int[] corners = { tv.a, tv.b, tv.c };
            for (int i = 0; i < 3; i++)
            {
                int e = FindEdge(corners[i], corners[(i + 1) % 3]);
                if (e >= 0 && (edgeTriangles[e].b >= 0 || SameDirection(edgeTriangles[e].a, corners[i], corners[(i + 1) % 3])))
                    return NonManifoldID;
            }
            int t = triangles.Count;
            triangles.Add(tv);
            groups.Add(gid);
            for (int i = 0; i < 3; i++)
            {
                int u = corners[i], w = corners[(i + 1) % 3];
                int e = FindEdge(u, w);
                if (e < 0)
                {
                    e = edgeVertices.Count;
                    edgeVertices.Add(new Index2i(Math.Min(u, w), Math.Max(u, w)));
                    edgeTriangles.Add(new Index2i(t, InvalidID));
                    edgeLookup[(Math.Min(u, w), Math.Max(u, w))] = e;
                }
                else
                    edgeTriangles[e] = new Index2i(edgeTriangles[e].a, t);
            }
            return t;
        }

        private bool SameDirection(int t, int u, int w)
        {
            Index3i tv = triangles[t];
            return (tv.a == u && tv.b == w) || (tv.b == u && tv.c == w) || (tv.c == u && tv.a == w);
        }

        public Vector3d GetVertex(int v) => vertices[v];
        public void SetVertex(int v, Vector3d position) => vertices[v] = position;
        public Index3i GetTriangle(int t) => triangles[t];
        public int GetTriangleGroup(int t) => groups[t];
        public bool IsVertex(int v) => v >= 0 && v < vertices.Count;
        public bool IsTriangle(int t) => t >= 0 && t < triangles.Count;
        public bool IsEdge(int e) => e >= 0 && e < edgeVertices.Count;
        public Index2i GetEdgeV(int e) => edgeVertices[e];

        /// <summary>The triangles on both sides of an edge; b is InvalidID on a boundary edge.</summary>
        public Index2i GetEdgeT(int e) => edgeTriangles[e];

        /// <summary>The edge joining two vertices, or InvalidID when there is none.</summary>
        public int FindEdge(int a, int b) => edgeLookup.TryGetValue((Math.Min(a, b), Math.Max(a, b)), out int e) ? e : InvalidID;

        public bool IsBoundaryEdge(int e) => edgeTriangles[e].b == InvalidID;

        public IEnumerable<int> VertexIndices() => Enumerable.Range(0, vertices.Count);
        public IEnumerable<int> TriangleIndices() => Enumerable.Range(0, triangles.Count);
        public IEnumerable<int> EdgeIndices() => Enumerable.Range(0, edgeVertices.Count);

        public Vector3d GetTriNormal(int t)
        {
            Index3i tv = triangles[t];
            return (vertices[tv.b] - vertices[tv.a]).Cross(vertices[tv.c] - vertices[tv.a]).Normalized;
        }

        public void GetTriInfo(int t, out Vector3d normal, out double area, out Vector3d centroid)
        {
            Index3i tv = triangles[t];
            Vector3d cross = (vertices[tv.b] - vertices[tv.a]).Cross(vertices[tv.c] - vertices[tv.a]);
            normal = cross.Normalized;
            area = 0.5 * cross.Length;
            centroid = (vertices[tv.a] + vertices[tv.b] + vertices[tv.c]) / 3.0;
        }

        public AxisAlignedBox3d CachedBounds
        {
            get
            {
                if (vertices.Count == 0)
                    return new AxisAlignedBox3d(Vector3d.Zero, Vector3d.Zero);
                var min = new Vector3d(vertices.Min(v => v.x), vertices.Min(v => v.y), vertices.Min(v => v.z));
                var max = new Vector3d(vertices.Max(v => v.x), vertices.Max(v => v.y), vertices.Max(v => v.z));
                return new AxisAlignedBox3d(min, max);
            }
        }

        /// <summary>True when every edge has a triangle on both sides.</summary>
        public bool IsClosed() => edgeTriangles.Count > 0 && edgeTriangles.All(et => et.b != InvalidID);
    }

    /// <summary>A new mesh holding the given triangles of a base mesh and the vertices they use.</summary>
    public class DSubmesh3
    {
        public DSubmesh3(DMesh3 mesh, IEnumerable<int> triangles)
        {
            SubMesh = new DMesh3();
            var map = new Dictionary<int, int>();
            int Map(int v)
            {
                if (!map.TryGetValue(v, out int id))
                    map[v] = id = SubMesh.AppendVertex(mesh.GetVertex(v));
                return id;
            }
            foreach (int t in triangles)
            {
                Index3i tv = mesh.GetTriangle(t);
                SubMesh.AppendTriangle(Map(tv.a), Map(tv.b), Map(tv.c), mesh.GetTriangleGroup(t));
            }
        }

        public DMesh3 SubMesh { get; }
    }

    /// <summary>Groups triangles into pieces that share edges.</summary>
    public class MeshConnectedComponents
    {
        private readonly DMesh3 mesh;

        public MeshConnectedComponents(DMesh3 mesh) { this.mesh = mesh; }

        public class Component
        {
            public int[] Indices;
        }

        public List<Component> Components { get; } = new List<Component>();

        public void FindConnectedT()
        {
            Components.Clear();
            var seen = new HashSet<int>();
            foreach (int start in mesh.TriangleIndices())
            {
                if (!seen.Add(start))
                    continue;
                var found = new List<int>();
                var stack = new Stack<int>();
                stack.Push(start);
                while (stack.Count > 0)
                {
                    int t = stack.Pop();
                    found.Add(t);
                    Index3i tv = mesh.GetTriangle(t);
                    foreach (int e in new[] { mesh.FindEdge(tv.a, tv.b), mesh.FindEdge(tv.b, tv.c), mesh.FindEdge(tv.c, tv.a) })
                    {
                        Index2i et = mesh.GetEdgeT(e);
                        int other = et.a == t ? et.b : et.a;
                        if (other >= 0 && mesh.IsTriangle(other) && seen.Add(other))
                            stack.Push(other);
                    }
                }
                found.Sort();
                Components.Add(new Component { Indices = found.ToArray() });
            }
        }
    }

    /// <summary>Spatial queries over a mesh's triangles.</summary>
    public class DMeshAABBTree3
    {
        public enum BuildStrategy { Default, TopDownMidpoint }
        public enum ClusterPolicy { Default }

        public DMeshAABBTree3(DMesh3 mesh, bool autoBuild = false) { Mesh = mesh; }

        public DMesh3 Mesh { get; }

        /// <summary>Nothing to prepare: the queries here walk every triangle.</summary>
        public void Build(BuildStrategy strategy = BuildStrategy.TopDownMidpoint, ClusterPolicy policy = ClusterPolicy.Default) { }

        /// <summary>
        /// The winding number of the mesh around p: the sum of the triangles' signed solid angles
        /// over 4 pi, about 1 inside a closed surface and about 0 outside.
        /// </summary>
        public double FastWindingNumber(Vector3d p)
        {
            double sum = 0;
            foreach (int t in Mesh.TriangleIndices())
            {
                Index3i tv = Mesh.GetTriangle(t);
                Vector3d a = Mesh.GetVertex(tv.a) - p, b = Mesh.GetVertex(tv.b) - p, c = Mesh.GetVertex(tv.c) - p;
                double la = a.Length, lb = b.Length, lc = c.Length;
                double numerator = a.Dot(b.Cross(c));
                double denominator = la * lb * lc + a.Dot(b) * lc + b.Dot(c) * la + c.Dot(a) * lb;
                // Every triangle adds its exact signed solid angle, so the result is the exact sum
                // over all triangles, unlike geometry3Sharp, whose fast winding number
                // approximates distant clusters of triangles from its built tree.
                sum += 2.0 * Math.Atan2(numerator, denominator);
            }
            return sum / (4.0 * Math.PI);
        }
    }
}
