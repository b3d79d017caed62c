using System;
using System.Collections.Generic;
using System.Linq;
using App.Native;
using g4;

namespace a
{
    /// <summary>The resampling step that SliceMeshComponent runs before slicing.</summary>
    public static class aH
    {
        /// <summary>
        /// Item1 is the mesh's vertex positions as they are, in vertex order, and
        /// Item2 (points left out) is empty; no nudge is needed, since the slicer counts a value
        /// that sits exactly on a level as above it.
        /// </summary>
        public static (List<Vector3d>, List<Vector3d>) A(DMesh3 mesh, List<double> values, bool flag)
        {
            return (mesh.VertexIndices().Select(mesh.GetVertex).ToList(), new List<Vector3d>());
        }
    }

    /// <summary>The slicing steps, in the order SliceMeshComponent runs them.</summary>
    public static class aR
    {
        /// <summary>The volume per vertex of a bead of diameter 1.</summary>
        private const double BeadVolume = Math.PI * 0.5 * 0.5;

        /// <summary>Gives a source without values its vertices' heights (z) as values.</summary>
        public static void A(am.a source, am.C options)
        {
            DMesh3 mesh = source.A();
            source.a(mesh.VertexIndices().Select(vertex => mesh.GetVertex(vertex).z).ToList());
        }

        /// <summary>
        /// Slices the source's values at every level: the slice curves, the crossings of each
        /// level, the levels and every crossing point. The tree is not needed: crossings come from
        /// the mesh's edges.
        /// </summary>
        public static (List<am.e>, List<List<am.d>>, List<double>, List<Vector3d>) A(am.a source, am.C options, DMeshAABBTree3 tree)
        {
            DMesh3 mesh = source.A();
            List<double> values = source.j();
            List<double> levels = Levels(values);
            List<List<am.d>> groups = Crossings(mesh, values, levels);
            var curves = new List<am.e>();
            for (int level = 0; level < levels.Count; level++)
            {
                List<am.d> crossings = groups[level];
                var crossingOnEdge = new Dictionary<int, int>();
                for (int index = 0; index < crossings.Count; index++)
                    crossingOnEdge[crossings[index].Edge] = index;
                // In each crossed triangle the segment runs from the edge going down to the edge
                // going up, so every loop turns the same way (anticlockwise seen from above on an
                // outward-facing mesh sliced by height).
                var next = new Dictionary<int, int>();
                foreach (int triangle in mesh.TriangleIndices())
                {
                    Index3i corners = mesh.GetTriangle(triangle);
                    int[] ring = { corners.a, corners.b, corners.c };
                    int from = -1, to = -1;
                    for (int i = 0; i < 3; i++)
                    {
                        int u = ring[i], w = ring[(i + 1) % 3];
                        bool uAbove = Above(values[u], levels[level]), wAbove = Above(values[w], levels[level]);
                        if (uAbove && !wAbove)
                            from = crossingOnEdge[mesh.FindEdge(u, w)];
                        else if (!uAbove && wAbove)
                            to = crossingOnEdge[mesh.FindEdge(u, w)];
                    }
                    if (from >= 0 && to >= 0)
                        next[from] = to;
                }
                curves.AddRange(Chain(next, index => crossings[index].Point));
            }
            return (curves, groups, levels, groups.SelectMany(group => group.Select(crossing => crossing.Point)).ToList());
        }

        /// <summary>
        /// Cuts every triangle along the levels so each new triangle lies in one band: the cut
        /// mesh (the mesh's vertices first, in order, then one vertex per crossed edge and level),
        /// its per-vertex values and, per level, the vertices whose value lies on it within
        /// tolerance. A crossing reuses an edge end only when it sits exactly on it, so
        /// snapTolerance is not needed.
        /// </summary>
        public static (DMesh3, List<double>, List<List<int>>) A(DMesh3 mesh, List<List<am.d>> groups, List<double> values, List<double> levels, double tolerance, double snapTolerance)
        {
            var cut = new DMesh3(true, false, false, false);
            foreach (int vertex in mesh.VertexIndices())
                cut.AppendVertex(mesh.GetVertex(vertex));
            var cutValues = values.ToList();
            var crossingVertex = new Dictionary<(int Edge, int Level), int>();
            for (int level = 0; level < groups.Count; level++)
            {
                foreach (am.d crossing in groups[level])
                {
                    Index2i ends = mesh.GetEdgeV(crossing.Edge);
                    int vertex = crossing.T == 0 ? ends.a : crossing.T == 1 ? ends.b : -1;
                    if (vertex < 0)
                    {
                        vertex = cut.AppendVertex(crossing.Point);
                        cutValues.Add(crossing.Level);
                    }
                    crossingVertex[(crossing.Edge, level)] = vertex;
                }
            }
            foreach (int triangle in mesh.TriangleIndices())
            {
                Index3i corners = mesh.GetTriangle(triangle);
                // Each corner with the mesh edge that runs from it to the next corner (-1 on a cut).
                var polygon = new List<(int Vertex, int Edge)>
                {
                    (corners.a, mesh.FindEdge(corners.a, corners.b)),
                    (corners.b, mesh.FindEdge(corners.b, corners.c)),
                    (corners.c, mesh.FindEdge(corners.c, corners.a)),
                };
                for (int level = 0; level < levels.Count && polygon.Count >= 3; level++)
                {
                    var below = new List<(int Vertex, int Edge)>();
                    var above = new List<(int Vertex, int Edge)>();
                    for (int i = 0; i < polygon.Count; i++)
                    {
                        (int u, int edge) = polygon[i];
                        int w = polygon[(i + 1) % polygon.Count].Vertex;
                        bool uAbove = Above(cutValues[u], levels[level]);
                        (uAbove ? above : below).Add((u, edge));
                        if (uAbove != Above(cutValues[w], levels[level]))
                        {
                            int crossing = crossingVertex[(edge, level)];
                            (uAbove ? above : below).Add((crossing, -1));
                            (uAbove ? below : above).Add((crossing, edge));
                        }
                    }
                    AppendFan(cut, WithoutRepeats(below));
                    polygon = WithoutRepeats(above);
                }
                AppendFan(cut, polygon);
            }
            var onLevels = levels.Select(level => cut.VertexIndices().Where(vertex => Math.Abs(cutValues[vertex] - level) <= tolerance).ToList()).ToList();
            return (cut, cutValues, onLevels);
        }

        /// <summary>
        /// Groups the cut mesh's triangles by band (the number of levels at or below the
        /// triangle's lowest value): the regrouped mesh with the band as triangle group, one piece
        /// per non-empty band bottom to top, and the triangle ids of those bands in the regrouped
        /// mesh. The per-level vertex groups are not needed.
        /// </summary>
        public static (DMesh3, List<DMesh3>, List<List<int>>) A(DMesh3 mesh, List<List<int>> groups, List<double> values, List<double> levels)
        {
            var regrouped = new DMesh3(true, false, false, false);
            foreach (int vertex in mesh.VertexIndices())
                regrouped.AppendVertex(mesh.GetVertex(vertex));
            var bands = Enumerable.Range(0, levels.Count + 1).Select(_ => new List<int>()).ToList();
            foreach (int triangle in mesh.TriangleIndices())
            {
                double lowest = Lowest(mesh, values, triangle);
                int band = levels.Count(level => level <= lowest);
                bands[band].Add(regrouped.AppendTriangle(mesh.GetTriangle(triangle), band));
            }
            List<List<int>> filled = bands.Where(band => band.Count > 0).ToList();
            return (regrouped, filled.Select(band => new DSubmesh3(regrouped, band).SubMesh).ToList(), filled);
        }

        /// <summary>One face per level: its index, its value and the points where it crosses the mesh.</summary>
        public static List<am.F> a(am.a source, am.C options)
        {
            List<double> levels = Levels(source.j());
            List<List<am.d>> groups = Crossings(source.A(), source.j(), levels);
            return levels.Select((level, index) => new am.F(index, level, groups[index].Select(crossing => crossing.Point).ToList())).ToList();
        }

        /// <summary>
        /// For each face, the chained boundary edges of the first piece, bottom up, whose ends both
        /// lie within tolerance of the face's points, so each level's loops come from one piece.
        /// </summary>
        public static List<am.f> A(List<am.F> faces, List<DMesh3> pieces, double tolerance)
        {
            var intersections = new List<am.f>();
            foreach (am.F face in faces)
            {
                for (int piece = 0; piece < pieces.Count; piece++)
                {
                    List<am.e> curves = BoundaryCurves(pieces[piece], face.Points, tolerance);
                    if (curves.Count > 0)
                    {
                        intersections.Add(new am.f(face.Index, piece, curves));
                        break;
                    }
                }
            }
            return intersections;
        }

        /// <summary>
        /// Joins the open curves of each intersection whose ends meet within tolerance, and closes
        /// a curve whose own ends meet. Curves are joined in place, so a merged curve is still the
        /// instance the unmerged intersection holds.
        /// </summary>
        public static List<am.f> A(List<am.f> intersections, double tolerance)
        {
            var merged = new List<am.f>();
            foreach (am.f intersection in intersections)
            {
                List<am.e> curves = intersection.a().ToList();
                bool joined = true;
                while (joined)
                {
                    joined = false;
                    foreach (am.e curve in curves.Where(curve => !IsClosed(curve)))
                    {
                        PolyLine3d polyline = curve.A();
                        Vector3d end = polyline[polyline.VertexCount - 1];
                        am.e other = curves.FirstOrDefault(o => o != curve && !IsClosed(o) && (o.A()[0] - end).Length <= tolerance);
                        if (other == null)
                        {
                            other = curves.FirstOrDefault(o => o != curve && !IsClosed(o) && (o.A()[o.A().VertexCount - 1] - end).Length <= tolerance);
                            other?.H();
                        }
                        if (other != null)
                        {
                            aO.A(polyline, other.A().Skip(1), false);
                            curves.Remove(other);
                            joined = true;
                            break;
                        }
                    }
                }
                foreach (am.e curve in curves)
                {
                    PolyLine3d polyline = curve.A();
                    if (polyline.VertexCount >= 4 && (polyline[polyline.VertexCount - 1] - polyline[0]).Length <= tolerance)
                        polyline[polyline.VertexCount - 1] = polyline[0];
                }
                merged.Add(new am.f(intersection.Level, intersection.Piece, curves));
            }
            return merged;
        }

        /// <summary>Every curve of the intersections, in order.</summary>
        public static List<am.e> A(List<am.f> intersections) => intersections.SelectMany(intersection => intersection.a()).ToList();

        /// <summary>
        /// One annotated curve per merged curve, in level order. H() holds the level value (the
        /// component replaces it by the source's reference heights).
        /// </summary>
        public static List<am.AnnotatedCurve> A(am.a source, List<am.f> intersections, am.C options)
        {
            List<double> levels = Levels(source.j());
            return intersections.SelectMany(intersection => intersection.a().Select(curve => Annotate(new PolyLine3d(curve.A()), levels[intersection.Level]))).ToList();
        }

        /// <summary>
        /// A straight two-point lead-in, as long as the first segment and in line with
        /// it, ending at the first curve's start; each per-vertex list repeats the first curve's
        /// first value (empty lists stay empty).
        /// </summary>
        public static am.AnnotatedCurve A(am.AnnotatedCurve first)
        {
            PolyLine3d line = first.a();
            var leadIn = new PolyLine3d(new[] { line[0] - (line[1] - line[0]), line[0] });
            static List<double> Lead(List<double> list) => list.Take(1).Concat(list.Take(1)).ToList();
            var curve = new am.AnnotatedCurve();
            curve.A(leadIn);
            curve.C(Lead(first.d()));
            curve.f(Lead(first.H()));
            curve.a(Lead(first.C()));
            curve.A(Lead(first.b()));
            curve.j(Lead(first.l()));
            curve.d(Lead(first.F()));
            curve.E(Lead(first.f()));
            curve.e(Lead(first.G()));
            curve.F(Lead(first.g()));
            curve.K(Lead(first.h()));
            AnnotateSegments(curve, 1);
            return curve;
        }

        /// <summary>
        /// The rim at the source's highest value (the edges between vertices at the
        /// maximum value that border a lower triangle), walked from the rim vertex nearest the last
        /// curve's end; empty when there is none. J() has one entry per vertex: the joint segment
        /// and the rim's own segments.
        /// </summary>
        public static am.AnnotatedCurve A(am.a source, am.AnnotatedCurve last)
        {
            DMesh3 mesh = source.A();
            List<double> values = source.j();
            double top = values.Max();
            var next = new Dictionary<int, int>();
            foreach (int edge in mesh.EdgeIndices())
            {
                Index2i ends = mesh.GetEdgeV(edge);
                Index2i sides = mesh.GetEdgeT(edge);
                int lower = new[] { sides.a, sides.b }.FirstOrDefault(t => t >= 0 && Lowest(mesh, values, t) < top, -1);
                if (values[ends.a] == top && values[ends.b] == top && lower >= 0)
                    AddAgainstTriangle(next, mesh.GetTriangle(lower), ends);
            }
            var rim = new PolyLine3d();
            if (next.Count > 0)
            {
                PolyLine3d lastLine = last.a();
                Vector3d end = lastLine[lastLine.VertexCount - 1];
                int start = next.Keys.OrderBy(candidate => (mesh.GetVertex(candidate) - end).Length).First();
                var walked = new HashSet<int>();
                int vertex = start;
                while (walked.Add(vertex))
                {
                    rim.AppendVertex(mesh.GetVertex(vertex));
                    if (!next.TryGetValue(vertex, out int following))
                        break;
                    if (following == start)
                        rim.AppendVertex(mesh.GetVertex(start));
                    vertex = following;
                }
            }
            am.AnnotatedCurve curve = Annotate(rim, top);
            curve.H(Enumerable.Repeat(1.0, rim.VertexCount).ToList());
            return curve;
        }

        /// <summary>
        /// The levels: the whole numbers strictly between the lowest and highest value, ascending.
        /// The component scales the values by options.iN first, so iN is layers per unit of height.
        /// </summary>
        private static List<double> Levels(List<double> values)
        {
            if (values.Count == 0)
                return new List<double>();
            double first = Math.Floor(values.Min()) + 1, last = Math.Ceiling(values.Max()) - 1;
            var levels = new List<double>();
            for (double level = first; level <= last; level++)
                levels.Add(level);
            return levels;
        }

        /// <summary>A value exactly on a level counts as above it, so no crossing is degenerate.</summary>
        private static bool Above(double value, double level) => value >= level;

        /// <summary>Per level, one crossing on every edge whose end values straddle it.</summary>
        private static List<List<am.d>> Crossings(DMesh3 mesh, List<double> values, List<double> levels)
        {
            var groups = levels.Select(_ => new List<am.d>()).ToList();
            foreach (int edge in mesh.EdgeIndices())
            {
                Index2i ends = mesh.GetEdgeV(edge);
                double first = values[ends.a], second = values[ends.b];
                for (int level = 0; level < levels.Count; level++)
                {
                    if (Above(first, levels[level]) == Above(second, levels[level]))
                        continue;
                    double t = (levels[level] - first) / (second - first);
                    // This form gives the edge's end exactly at t = 0 and t = 1.
                    Vector3d point = (1 - t) * mesh.GetVertex(ends.a) + t * mesh.GetVertex(ends.b);
                    groups[level].Add(new am.d { Edge = edge, T = t, Level = levels[level], Point = point });
                }
            }
            return groups;
        }

        /// <summary>
        /// Walks the links into polylines: open chains from where nothing leads in, then loops,
        /// which repeat their first vertex at the end. Repeated points are left out.
        /// </summary>
        private static List<am.e> Chain(Dictionary<int, int> next, Func<int, Vector3d> position)
        {
            var targets = new HashSet<int>(next.Values);
            var visited = new HashSet<int>();
            var curves = new List<am.e>();
            foreach (int start in next.Keys.Where(node => !targets.Contains(node)).Concat(next.Keys.ToList()))
            {
                if (visited.Contains(start))
                    continue;
                var polyline = new PolyLine3d();
                int node = start;
                while (true)
                {
                    visited.Add(node);
                    AppendNew(polyline, position(node));
                    if (!next.TryGetValue(node, out int following))
                        break;
                    if (visited.Contains(following))
                    {
                        AppendNew(polyline, position(following));
                        break;
                    }
                    node = following;
                }
                if (polyline.VertexCount >= 2)
                    curves.Add(new am.e(polyline));
            }
            return curves;
        }

        private static void AppendNew(PolyLine3d polyline, Vector3d point)
        {
            if (polyline.VertexCount == 0 || (polyline[polyline.VertexCount - 1] - point).LengthSquared > 0)
                polyline.AppendVertex(point);
        }

        /// <summary>Links the edge's ends against the triangle's direction, the way the triangle across would walk it.</summary>
        private static void AddAgainstTriangle(Dictionary<int, int> next, Index3i corners, Index2i ends)
        {
            bool forward = (corners.a == ends.a && corners.b == ends.b) || (corners.b == ends.a && corners.c == ends.b) || (corners.c == ends.a && corners.a == ends.b);
            if (forward)
                next[ends.b] = ends.a;
            else
                next[ends.a] = ends.b;
        }

        /// <summary>The piece's boundary edges whose ends both lie within tolerance of the points, chained.</summary>
        private static List<am.e> BoundaryCurves(DMesh3 piece, List<Vector3d> points, double tolerance)
        {
            var onLevel = new Dictionary<int, bool>();
            bool OnLevel(int vertex)
            {
                if (!onLevel.TryGetValue(vertex, out bool near))
                    onLevel[vertex] = near = points.Any(point => (point - piece.GetVertex(vertex)).Length <= tolerance);
                return near;
            }
            var next = new Dictionary<int, int>();
            foreach (int edge in piece.EdgeIndices())
            {
                Index2i ends = piece.GetEdgeV(edge);
                if (piece.IsBoundaryEdge(edge) && OnLevel(ends.a) && OnLevel(ends.b))
                    AddAgainstTriangle(next, piece.GetTriangle(piece.GetEdgeT(edge).a), ends);
            }
            return Chain(next, piece.GetVertex);
        }

        /// <summary>Adds the polygon's triangles as a fan from its first corner.</summary>
        private static void AppendFan(DMesh3 mesh, List<(int Vertex, int Edge)> polygon)
        {
            for (int i = 1; i + 1 < polygon.Count; i++)
                mesh.AppendTriangle(polygon[0].Vertex, polygon[i].Vertex, polygon[i + 1].Vertex);
        }

        /// <summary>The polygon without corners that repeat the next one; the later corner keeps its edge.</summary>
        private static List<(int Vertex, int Edge)> WithoutRepeats(List<(int Vertex, int Edge)> polygon)
        {
            return polygon.Where((corner, i) => corner.Vertex != polygon[(i + 1) % polygon.Count].Vertex).ToList();
        }

        private static double Lowest(DMesh3 mesh, List<double> values, int triangle)
        {
            Index3i corners = mesh.GetTriangle(triangle);
            return Math.Min(values[corners.a], Math.Min(values[corners.b], values[corners.c]));
        }

        private static bool IsClosed(am.e curve)
        {
            PolyLine3d polyline = curve.A();
            return polyline.VertexCount > 2 && (polyline[polyline.VertexCount - 1] - polyline[0]).LengthSquared == 0;
        }

        /// <summary>
        /// An annotated curve on the polyline: per vertex d() the bead volume, H() the level,
        /// b() and l() 1.0; per segment J() 1.0, I() the elevation angles and j() those mapped to 0..1.
        /// </summary>
        private static am.AnnotatedCurve Annotate(PolyLine3d polyline, double level)
        {
            int count = polyline.VertexCount;
            var curve = new am.AnnotatedCurve();
            curve.A(polyline);
            curve.C(Enumerable.Repeat(BeadVolume, count).ToList());
            curve.f(Enumerable.Repeat(level, count).ToList());
            curve.A(Enumerable.Repeat(1.0, count).ToList());
            curve.j(Enumerable.Repeat(1.0, count).ToList());
            AnnotateSegments(curve, Math.Max(0, count - 1));
            return curve;
        }

        private static void AnnotateSegments(am.AnnotatedCurve curve, int segments)
        {
            curve.H(Enumerable.Repeat(1.0, segments).ToList());
            List<double> angles = MeshUtilities.GeometryOps.ScorePolylineCurvature(curve.a()).heatMap;
            curve.J(angles);
            curve.I(MeshUtilities.A(-90, 90, 0, 1, angles));
        }
    }
}
