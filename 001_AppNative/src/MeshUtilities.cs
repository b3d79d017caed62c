using System;
using System.Collections.Generic;
using System.Linq;
using g4;

namespace App.Native;

public partial class MeshUtilities
{
    /// <summary>Parts below this fraction of the largest part's measure count as fragments.</summary>
    public const double gX = 0.05;

    /// <summary>
    /// Prepares a mesh for splitting: a compact copy, so removed triangles are left out and the
    /// caller's mesh is not changed.
    /// </summary>
    public static DMesh3 A(DMesh3 mesh)
    {
        return new DMesh3(mesh, true);
    }

    /// <summary>
    /// Gives one uniform heat factor per heat value: the value normalized by the map's min..max
    /// range and shifted to 1..2, so the coolest vertex gets 1 and the hottest 2.
    /// </summary>
    public static List<double> A(DMesh3 mesh, List<double> heatMap)
    {
        // "Uniform" means the heat normalized over the map, +1 so ScaleVectorsByWeight never divides by 0.
        double min = heatMap.Min();
        double range = heatMap.Max() - min;

        return heatMap.Select(heat => 1 + (range > 0 ? (heat - min) / range : 0)).ToList();
    }

    /// <summary>
    /// Gives one weight sample per value: the range 0..2 * value, which has the value at its
    /// middle, and Ew the mean of all values, the shared weight the samples are read against.
    /// </summary>
    public static List<Geometry.WeightSample> B(List<double> values)
    {
        // Each value sits at the middle of its own range; Ew is one shared weight, the mean.
        double mean = values.Count > 0 ? values.Average() : 0;

        return values.Select(value => new Geometry.WeightSample { Ew = mean, EW = 0, EX = 2 * value }).ToList();
    }

    /// <summary>
    /// Linear range map from lo..hi onto lo2..hi2, without clamping; returns a new list and leaves
    /// the input as it was (-90..90 onto 0..1 gives -90 to 0, 0 to 0.5 and 45 to 0.75).
    /// </summary>
    public static List<double> A(double lo, double hi, double lo2, double hi2, List<double> values)
    {
        double scale = (hi2 - lo2) / (hi - lo);

        return values.Select(value => lo2 + (value - lo) * scale).ToList();
    }

    /// <summary>
    /// The per-value penalty exp(-1 / x^2): 0 at x = 0, near 0 close to it and rising toward 1
    /// as |x| grows.
    /// </summary>
    public static List<double> c(List<double> values)
    {
        return values.Select(value => value == 0 ? 0 : Math.Exp(-1 / (value * value))).ToList();
    }

    /// <summary>
    /// Elevation angles in degrees (90 minus the angle to +Z, so -90..90): Item1 of each vertex
    /// normal, Item2 of each triangle's normal taken as the mean of its three vertex normals.
    /// </summary>
    public static (List<double>, List<double>) a(DMesh3 mesh, List<Vector3d> normals)
    {
        List<double> vertexAngles = normals.Select(Elevation).ToList();
        List<double> triangleAngles = new List<double>();

        foreach (int triangleId in mesh.TriangleIndices())
        {
            Index3i triangle = mesh.GetTriangle(triangleId);
            Vector3d mean = (normals[triangle.a] + normals[triangle.b] + normals[triangle.c]) / 3.0;
            triangleAngles.Add(Elevation(mean));
        }

        return (vertexAngles, triangleAngles);
    }

    /// <summary>The angle of a direction above the XY plane in degrees, -90..90.</summary>
    private static double Elevation(Vector3d direction)
    {
        return 90 - Vector3d.AngleD(direction, Vector3d.AxisZ);
    }

    /// <summary>
    /// Refines a mesh in place by Laplacian smoothing: each pass moves every interior vertex to
    /// the mean of its edge neighbours; vertices on boundary edges keep their place.
    /// </summary>
    public static void A(DMesh3 mesh, int iterations)
    {
        // Refining is plain Laplacian smoothing, so a closed shell (no boundary) shrinks.
        Dictionary<int, List<int>> neighbours = new Dictionary<int, List<int>>();
        HashSet<int> boundary = new HashSet<int>();

        foreach (int edgeId in mesh.EdgeIndices())
        {
            Index2i ends = mesh.GetEdgeV(edgeId);
            AddNeighbour(neighbours, ends.a, ends.b);
            AddNeighbour(neighbours, ends.b, ends.a);

            if (mesh.IsBoundaryEdge(edgeId))
            {
                boundary.Add(ends.a);
                boundary.Add(ends.b);
            }
        }

        for (int pass = 0; pass < iterations; pass++)
        {
            Dictionary<int, Vector3d> moved = new Dictionary<int, Vector3d>();

            foreach (KeyValuePair<int, List<int>> vertex in neighbours)
            {
                if (!boundary.Contains(vertex.Key))
                {
                    Vector3d sum = Vector3d.Zero;
                    foreach (int neighbour in vertex.Value)
                    {
                        sum += mesh.GetVertex(neighbour);
                    }

                    moved[vertex.Key] = sum / vertex.Value.Count;
                }
            }

            foreach (KeyValuePair<int, Vector3d> vertex in moved)
            {
                mesh.SetVertex(vertex.Key, vertex.Value);
            }
        }
    }

    private static void AddNeighbour(Dictionary<int, List<int>> neighbours, int vertex, int neighbour)
    {
        if (!neighbours.TryGetValue(vertex, out List<int> list))
        {
            list = new List<int>();
            neighbours[vertex] = list;
        }

        list.Add(neighbour);
    }

    /// <summary>
    /// Combines two shells into one mesh (first's vertices and triangles, then second's) with, per
    /// vertex in that order, the distance to the nearest vertex of the other shell.
    /// </summary>
    public static (DMesh3, List<double>) A(DMesh3 first, DMesh3 second)
    {
        // Both shells go into one mesh; the distance to the other shell is the nearest-vertex one.
        DMesh3 combined = new DMesh3();
        List<double> distances = new List<double>();

        foreach ((DMesh3 shell, DMesh3 other) in new[] { (first, second), (second, first) })
        {
            int offset = combined.VertexCount;

            foreach (int vertexId in shell.VertexIndices())
            {
                Vector3d position = shell.GetVertex(vertexId);
                combined.AppendVertex(position);
                distances.Add(other.VertexIndices().Min(otherId => VectorMath.A(position, other.GetVertex(otherId))));
            }

            foreach (int triangleId in shell.TriangleIndices())
            {
                Index3i triangle = shell.GetTriangle(triangleId);
                combined.AppendTriangle(triangle.a + offset, triangle.b + offset, triangle.c + offset);
            }
        }

        return (combined, distances);
    }

    /// <summary>
    /// Finds the sharp edges: Item2 holds the ids of interior edges whose two triangle normals
    /// differ by more than angle degrees, Item1 that difference for each of them.
    /// </summary>
    public static (List<double>, List<int>) A(DMesh3 mesh, double angle)
    {
        List<double> angles = new List<double>();
        List<int> sharpEdges = new List<int>();

        foreach (int edgeId in mesh.EdgeIndices())
        {
            Index2i triangles = mesh.GetEdgeT(edgeId);
            if (mesh.IsTriangle(triangles.a) && mesh.IsTriangle(triangles.b))
            {
                double between = Vector3d.AngleD(mesh.GetTriNormal(triangles.a), mesh.GetTriNormal(triangles.b));
                if (between > angle)
                {
                    angles.Add(between);
                    sharpEdges.Add(edgeId);
                }
            }
        }

        return (angles, sharpEdges);
    }

    /// <summary>Selects the triangles whose flag equals the given value.</summary>
    public static HashSet<int> A(DMesh3 mesh, Dictionary<int, int> flags, int flag)
    {
        // The selection is the triangles carrying the flag; the caller cuts along its border.
        return new HashSet<int>(flags.Where(entry => entry.Value == flag && mesh.IsTriangle(entry.Key)).Select(entry => entry.Key));
    }
}
