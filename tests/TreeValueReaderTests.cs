/*
 * Exercises the static helpers of TreeValueReader against small inputs built by hand: a flat grid
 * mesh from Grid and number trees from Numbers. The tests cover mesh preview colouring and
 * outlines, sampling curves onto a mesh, sorting mixed geometry into point and curve lists, and
 * the order of fallbacks used when a data-tree path has no exact match. Each test builds its own
 * data, so no state carries from one test to the next.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using CurveResampling;
using g4;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using Xunit;
using Vector3d = g4.Vector3d;

public class TreeValueReaderTests
{
    /// <summary>A flat 2 x 2 grid of unit squares in the XY plane: 9 vertices, 8 triangles.</summary>
    private static DMesh3 Grid(double spacing = 1)
    {
        var mesh = new DMesh3();
        for (int y = 0; y < 3; y++)
            for (int x = 0; x < 3; x++)
                mesh.AppendVertex(new Vector3d(x * spacing, y * spacing, 0));
        for (int y = 0; y < 2; y++)
            for (int x = 0; x < 2; x++)
            {
                // v is the lower-left vertex of cell (x, y); with three vertices per row, v + 1
                // lies to its right, v + 3 above it and v + 4 diagonally opposite. For x = 1, y =
                // 0, v = 1, giving faces (1, 2, 5) and (1, 5, 4), so cell k owns faces 2k and 2k +
                // 1.
                int v = y * 3 + x;
                mesh.AppendTriangle(v, v + 1, v + 4);
                mesh.AppendTriangle(v, v + 4, v + 3);
            }
        return mesh;
    }

    /// <summary>
    /// Appends each pair's values at its path, in argument order, so tests can state a tree in one
    /// expression.
    /// </summary>
    private static GH_Structure<GH_Number> Numbers(params (int[] Path, double[] Values)[] branches)
    {
        var tree = new GH_Structure<GH_Number>();
        foreach (var (path, values) in branches)
            tree.AppendRange(values.Select(v => new GH_Number(v)), new GH_Path(path));
        return tree;
    }

    [Fact]
    public void BuildMeshPreviewPaintsGroupsAndDrawsMotionGroups()
    {
        var source = new a.am.a(Grid());
        source.E().Add(0);
        source.e().AddRange(new[] { 1, 99 });
        source.u().Add(new List<int> { 2, 1 });
        source.U().AddRange(new[] { 7, 8 });
        // One vertex is a point; 0-1-2-5-4-3 ends on a boundary edge (3-0) and closes; 0-4 stays open.
        source.W().Add(new List<int> { 4 });
        source.W().Add(new List<int> { 0, 1, 2, 5, 4, 3 });
        var colors = new Dictionary<int, Color> { [7] = Color.Red, [8] = Color.Blue };

        TreeValueReader.PreviewGeometry preview = TreeValueReader.BuildMeshPreview(source, colors);

        Assert.Equal(8, preview.Mesh.Faces.Count);
        // The colour of a face is read from the vertex colour at the face's first corner.
        Color FaceColor(int face) => preview.Mesh.VertexColors[preview.Mesh.Faces[face].A];
        Assert.Equal(Color.FromArgb(233, 205, 188).ToArgb(), FaceColor(0).ToArgb());
        Assert.Equal(Color.Red.ToArgb(), FaceColor(1).ToArgb());
        Assert.Equal(Color.Red.ToArgb(), FaceColor(2).ToArgb());
        Assert.Equal(Color.LightGray.ToArgb(), FaceColor(3).ToArgb());
        // The single-vertex list {4} becomes a lone point at vertex 4, which is (1, 1, 0) on the
        // unit grid, drawn in the red mapped to 7.
        Assert.Equal(new Point3d(1, 1, 0), Assert.Single(preview.Points));
        Assert.Equal(Color.Red, preview.PointColors[0]);
        // The six-vertex list comes back as seven points because the first point is repeated to
        // close the loop, and it is drawn in the blue mapped to 8.
        List<Point3d> loop = Assert.Single(preview.PolylinePoints);
        Assert.Equal(7, loop.Count);
        Assert.Equal(loop[0], loop[6]);
        Assert.Equal(Color.Blue, preview.PolylineColors[0]);

        // The open run 0-4 keeps just its two points, with no closing point added.
        source.W()[1] = new List<int> { 0, 4 };
        Assert.Equal(2, TreeValueReader.BuildMeshPreview(source, colors).PolylinePoints[0].Count);
        // A null source gives a preview with a null Mesh instead of an exception.
        Assert.Null(TreeValueReader.BuildMeshPreview(null, colors).Mesh);
    }

    [Fact]
    public void SampleCurveOnMeshKeepsPolylinesOnTheMeshAndResamplesOthers()
    {
        DMesh3 mesh = Grid();
        var onMesh = new PolylineCurve(new[] { new Point3d(0, 0, 0), new Point3d(1.5, 0.5, 0), new Point3d(2, 2, 0) });
        // All three vertices lie on the mesh, so they come back unchanged, middle one included.
        List<Vector3d> kept = TreeValueReader.SampleCurveOnMesh(onMesh, mesh);
        Assert.Equal(3, kept.Count);
        Assert.Equal(1.5, kept[1].x);

        // Two units long and one unit above the mesh: 10 segments (the minimum), pulled onto it.
        var above = new PolylineCurve(new[] { new Point3d(0, 1, 1), new Point3d(2, 1, 1) });
        List<Vector3d> sampled = TreeValueReader.SampleCurveOnMesh(above, mesh);
        // Ten segments give eleven points spaced 2 / 10 = 0.2 apart in x, each pulled down from z
        // = 1 to z = 0.
        Assert.Equal(11, sampled.Count);
        Assert.All(sampled, p => Assert.Equal(0, p.z, 9));
        Assert.Equal(0.2, sampled[1].x, 9);

        // Twenty units long gives 30 segments.
        var longLine = new PolylineCurve(new[] { new Point3d(0, 10, 1), new Point3d(20, 10, 1) });
        // Grid(10) spans 20 x 20 units, so the line at y = 10 stays over the mesh.
        Assert.Equal(31, TreeValueReader.SampleCurveOnMesh(longLine, Grid(10)).Count);
    }

    [Fact]
    public void SplitGeometryToPolylinesSortsPointsAndCurves()
    {
        var line = new PolylineCurve(new[] { new Point3d(0, 0, 0), new Point3d(2, 0, 0) });
        TreeValueReader.SplitGeometryToPolylines(
            new List<object> { new GH_Point(new Point3d(1, 1, 5)), new GH_Number(1) },
            new List<object> { new GH_Curve(line) },
            new List<Curve> { line, line },
            new List<Curve>(),
            Grid(), 0.001,
            out var fixedMeshLines, out var forceMeshLines, out var fixedCurveDivisions, out var forceCurveDivisions);

        // The point at z = 5 is pulled onto the mesh at (1, 1, 0), and the number in the same list
        // adds nothing.
        Vector3d pulled = Assert.Single(Assert.Single(fixedMeshLines));
        Assert.Equal((1.0, 1.0, 0.0), (pulled.x, pulled.y, pulled.z));
        // The curve lies on the mesh, so its two vertices are kept as they are.
        Assert.Equal(2, Assert.Single(forceMeshLines).Count);
        // Each of the two curves adds one entry, and the empty curve list adds none.
        Assert.Equal(2, fixedCurveDivisions.Count);
        Assert.Empty(forceCurveDivisions);
    }

    [Fact]
    public void SelectItemsWithFallbackTriesExactThenSingleThenPositionalBranch()
    {
        var tree = Numbers((new[] { 0 }, new[] { 1.0 }), (new[] { 5 }, new double[0]), (new[] { 9 }, new[] { 3.0 }));
        // Path {0} exists and holds a value, so the exact match is used and the flag is true.
        Assert.Equal(new[] { 1.0 }, TreeValueReader.ReadItems(tree, new GH_Path(0), 2, 3, null, out bool exact));
        Assert.True(exact);
        // The empty exact branch falls through to the positional match.
        Assert.Equal(new[] { 3.0 }, TreeValueReader.ReadItems(tree, new GH_Path(5), 2, 3, null, out _));
        // With 4 as the fourth argument, the positional match no longer applies, so the result is
        // empty and the flag is false.
        Assert.Empty(TreeValueReader.ReadItems(tree, new GH_Path(5), 2, 4, null, out bool none));
        Assert.False(none);
        var single = Numbers((new[] { 4 }, new[] { 8.0 }));
        // A tree with one branch answers any path, so {1} reads the branch at {4}.
        Assert.Equal(new[] { 8.0 }, TreeValueReader.ReadItems(single, new GH_Path(1), 0, 3, null, out _));
    }

    [Fact]
    public void ReadPathItemsUsesTheExactPathOrTheOnlyBranch()
    {
        var two = Numbers((new[] { 0 }, new[] { 1.0 }), (new[] { 1 }, new[] { 2.0 }));
        Assert.Equal(new[] { 2.0 }, TreeValueReader.ReadPathItems(two, new GH_Path(1), null, out _));
        // There is no branch {2}, and with two branches there is no single-branch fallback, so the
        // result is empty and the flag is false.
        Assert.Empty(TreeValueReader.ReadPathItems(two, new GH_Path(2), null, out bool missing));
        Assert.False(missing);
        // A lone branch serves any path, and the flag reports that it was found.
        Assert.Equal(new[] { 2.0 }, TreeValueReader.ReadPathItems(Numbers((new[] { 1 }, new[] { 2.0 })), new GH_Path(3), null, out bool only));
        Assert.True(only);
    }

    [Fact]
    public void ReadIntegerBranchesByIndexFallsBackToEveryBranch()
    {
        var tree = new GH_Structure<GH_Integer>();
        tree.AppendRange(new[] { new GH_Integer(1) }, new GH_Path(2, 0));
        tree.AppendRange(new[] { new GH_Integer(2) }, new GH_Path(3));
        tree.AppendRange(new[] { new GH_Integer(3) }, new GH_Path(2, 5));
        // Index 2 selects the branches whose first path element is 2, which are {2;0} and {2;5},
        // in tree order.
        var matched = TreeValueReader.ReadIntegerBranchesByIndex(tree, 2, out _);
        Assert.Equal(new[] { 1, 3 }, matched.Select(list => list.Single()));
        // No branch starts with 7, so all branches are returned in tree order and the flag is
        // still true.
        var all = TreeValueReader.ReadIntegerBranchesByIndex(tree, 7, out bool found);
        Assert.True(found);
        Assert.Equal(new[] { 1, 2, 3 }, all.Select(list => list.Single()));
    }

    [Fact]
    public void FindSingleBranchIndexRejectsSeveralFirstIndicesForOneBranch()
    {
        var tree = Numbers((new[] { 3, 0 }, new[] { 1.0 }), (new[] { 3, 1 }, new[] { 2.0 }));
        // Both branches start with 3, so one first index is found and reported.
        Assert.True(TreeValueReader.FindSingleBranchIndex(tree, 0, 1, out int index));
        Assert.Equal(3, index);
        tree.Append(new GH_Number(4), new GH_Path(4));
        // Adding {4} puts two different first indices in the tree, so the lookup fails.
        Assert.False(TreeValueReader.FindSingleBranchIndex(tree, 0, 1, out _));
        Assert.True(TreeValueReader.FindSingleBranchIndex(tree, 0, 2, out int kept));
        Assert.Equal(0, kept);
    }

    [Fact]
    public void ReadValuesWithFallbackPicksTheBranchItsCommentsSay()
    {
        // One branch with one item per curve: the item at the curve's index.
        Assert.Equal(new[] { 20.0 }, TreeValueReader.ReadValuesWithFallback(Numbers((new[] { 0 }, new[] { 10.0, 20.0 })), 0, 1, 2, out _));
        // The nested path {branch;index} is taken whole.
        var nested = Numbers((new[] { 0, 1 }, new[] { 5.0, 6.0, 7.0 }), (new[] { 0, 0 }, new[] { 1.0 }));
        Assert.Equal(new[] { 5.0, 6.0, 7.0 }, TreeValueReader.ReadValuesWithFallback(nested, 0, 1, 2, out _));
        // The only branch, whatever its path, applies to every curve.
        Assert.Equal(new[] { 1.0, 2.0, 3.0 }, TreeValueReader.ReadValuesWithFallback(Numbers((new[] { 4 }, new[] { 1.0, 2.0, 3.0 })), 0, 0, 2, out bool active));
        Assert.True(active);
        // With the null skipped the list becomes a, b, so index 1 picks "b".
        var strings = new GH_Structure<GH_String>();
        strings.AppendRange(new[] { new GH_String("a"), null, new GH_String("b") }, new GH_Path(0));
        Assert.Equal(new[] { "b" }, TreeValueReader.ReadValuesWithFallback(strings, 0, 1, 2, out _));
    }
}
