using System;
using System.Collections.Generic;
using System.Linq;
using g4;

namespace App.Native;

/// <summary>Polyline building and mesh measures used by GeometryOps.</summary>
public static class PolylineTools
{
    /// <summary>
    /// Rebuilds a line as a straight one from its first to its last vertex with the given number
    /// of equal segments, so 1 gives 2 vertices.
    /// </summary>
    public static PolyLine3d a(PolyLine3d line, int segments)
    {
        Vector3d start = line[0];
        Vector3d end = line[line.VertexCount - 1];
        PolyLine3d straight = new PolyLine3d();

        for (int i = 0; i <= segments; i++)
        {
            straight.AppendVertex(start + (end - start) * ((double)i / segments));
        }

        return straight;
    }

    /// <summary>Makes a polyline through the given points in order.</summary>
    public static PolyLine3d A(List<Vector3d> points)
    {
        return new PolyLine3d(points);
    }

    /// <summary>
    /// The refinement pass count for a mesh: one pass per doubling of its vertex count, at least 2
    /// (16 vertices give 4, 1024 give 10).
    /// </summary>
    public static int A(DMesh3 mesh)
    {
        // Larger meshes need more smoothing passes, but slowly, hence the logarithm.
        return Math.Max(2, (int)Math.Log2(Math.Max(1, mesh.VertexCount)));
    }

    /// <summary>The measure that ranks parts: the total triangle area of the mesh.</summary>
    public static double a(DMesh3 mesh)
    {
        // Parts are ranked by surface area.
        double total = 0;
        foreach (int triangleId in mesh.TriangleIndices())
        {
            mesh.GetTriInfo(triangleId, out _, out double area, out _);
            total += area;
        }

        return total;
    }
}

/// <summary>Point measures used by GeometryOps.</summary>
public static class VectorMath
{
    /// <summary>The distance between two points.</summary>
    public static double A(Vector3d p, Vector3d q)
    {
        return (p - q).Length;
    }
}

/// <summary>Vertex normals derived from a heat map.</summary>
public static class MeshNormals
{
    /// <summary>
    /// Area-weighted vertex normals, one per vertex id, each unit length times the vertex's heat
    /// value when scaleByHeat is set; the second item reports the scale used per vertex.
    /// </summary>
    public static (List<Vector3d>, List<double>) A(DMesh3 mesh, List<double> heatMap, bool scaleByHeat)
    {
        // The flag switches the heat scaling on; the one caller passes true.
        Vector3d[] sums = new Vector3d[mesh.MaxVertexID];

        foreach (int triangleId in mesh.TriangleIndices())
        {
            Index3i triangle = mesh.GetTriangle(triangleId);
            mesh.GetTriInfo(triangleId, out Vector3d normal, out double area, out _);
            sums[triangle.a] += normal * area;
            sums[triangle.b] += normal * area;
            sums[triangle.c] += normal * area;
        }

        List<double> scales = Enumerable.Range(0, sums.Length).Select(v => scaleByHeat ? heatMap[v] : 1).ToList();
        List<Vector3d> normals = sums.Select((sum, v) => sum.Normalized * scales[v]).ToList();

        return (normals, scales);
    }
}

/// <summary>Cutting a mesh into parts.</summary>
public static class MeshSubset
{
    /// <summary>
    /// The parts of a mesh cut along the given edges: triangles are flood-filled across every
    /// shared edge that is not a cut edge, and each region becomes its own mesh.
    /// </summary>
    public static List<DMesh3> A(DMesh3 mesh, List<int> edgeIds)
    {
        HashSet<int> cuts = new HashSet<int>(edgeIds);
        HashSet<int> seen = new HashSet<int>();
        List<DMesh3> parts = new List<DMesh3>();

        foreach (int start in mesh.TriangleIndices())
        {
            if (!seen.Add(start))
            {
                continue;
            }

            List<int> region = new List<int>();
            Stack<int> pending = new Stack<int>();
            pending.Push(start);

            while (pending.Count > 0)
            {
                int triangleId = pending.Pop();
                region.Add(triangleId);
                Index3i triangle = mesh.GetTriangle(triangleId);

                foreach (int edgeId in new[] { mesh.FindEdge(triangle.a, triangle.b), mesh.FindEdge(triangle.b, triangle.c), mesh.FindEdge(triangle.c, triangle.a) })
                {
                    if (cuts.Contains(edgeId))
                    {
                        continue;
                    }

                    Index2i sides = mesh.GetEdgeT(edgeId);
                    int neighbour = sides.a == triangleId ? sides.b : sides.a;
                    if (mesh.IsTriangle(neighbour) && seen.Add(neighbour))
                    {
                        pending.Push(neighbour);
                    }
                }
            }

            parts.Add(new DSubmesh3(mesh, region).SubMesh);
        }

        return parts;
    }
}
