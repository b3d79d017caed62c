// Plays Grasshopper's part: creates the two components as Grasshopper would, feeds them, solves
// them and prints what comes out; then calls a few App.Native GeometryOps functions.
using System;
using System.Collections.Generic;
using System.Linq;
using App.Native;
using CurveResampling;
using g4;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;

// Builds a closed box mesh of 8 vertices and 12 triangles, spanning offset to offset+size in x and
// y and offset to offset+height in z.
static DMesh3 Box(double size, double height, double offset = 0)
{
    var mesh = new DMesh3();
    // Vertices 0–3 form the bottom ring and 4–7 the top ring, both in the same order around the
    // square, which the quad indices below rely on.
    foreach (double z in new[] { 0.0, height })
        foreach (var (x, y) in new[] { (0.0, 0.0), (size, 0.0), (size, size), (0.0, size) })
            mesh.AppendVertex(new Vector3d(x + offset, y + offset, z + offset));
    // Each quad lists its corners so that, seen from outside, it winds the same way; the bottom
    // ring therefore appears in reverse.
    int[][] quads = { new[] { 0, 3, 2, 1 }, new[] { 4, 5, 6, 7 }, new[] { 0, 1, 5, 4 }, new[] { 1, 2, 6, 5 }, new[] { 2, 3, 7, 6 }, new[] { 3, 0, 4, 7 } };
    foreach (int[] q in quads)
    {
        mesh.AppendTriangle(q[0], q[1], q[2]);
        // Splitting each quad as (0,1,2) and (0,2,3) keeps the quad's winding in both triangles.
        mesh.AppendTriangle(q[0], q[2], q[3]);
    }
    return mesh;
}

// Prints branch and item counts for every output, but vertex counts only for AnnotatedCurveGoo
// items; runtime messages are shown by level and length only.
static void Print(string title, GH_Component component)
{
    Console.WriteLine($"== {title}");
    for (int i = 0; i < component.Params.Output.Count; i++)
    {
        IGH_Structure data = component.Params.Output[i].Data;
        Console.WriteLine($"output {i}: {data.PathCount} branches, {data.DataCount} items");
        foreach (var curve in data.AllData(true).OfType<a.AnnotatedCurveGoo>())
            Console.WriteLine($"  curve with {curve.Value.a().VertexCount} vertices");
    }
    foreach (GH_RuntimeMessageLevel level in Enum.GetValues<GH_RuntimeMessageLevel>())
        foreach (string message in component.RuntimeMessages(level))
            Console.WriteLine($"{level} message ({message.Length} characters of hidden text)");
}

var slicer = new SliceMeshComponent();
slicer.Params.Input[0].AddData(new GH_Path(0), new a.ax(new a.am.a(Box(4, 10))));
slicer.ComputeData();
Print("SliceMeshComponent: a box 4 x 4 x 10", slicer);

var resampler = new ResampleCurveComponent();
// Every curve from slicer output 1, across all its branches, goes into the single path {0}.
foreach (IGH_Goo curve in slicer.Params.Output[1].Data.AllData(true))
    resampler.Params.Input[0].AddData(new GH_Path(0), curve);
// These points lie at z = 3, outside the box's y = 0 side, since the box spans 0 to 4 in x and y.
var detour = new[] { new Rhino.Geometry.Point3d(2, -0.5, 3), new Rhino.Geometry.Point3d(2, -1.5, 3), new Rhino.Geometry.Point3d(3, -1.5, 3) };
resampler.Params.Input[1].AddData(new GH_Path(0), new GH_Curve(new Rhino.Geometry.PolylineCurve(detour)));
resampler.ComputeData();
Print("ResampleCurveComponent: a 3-point polyline beside the layer at height 3", resampler);

Console.WriteLine("== App.Native GeometryOps");
var square = new Clipper2Lib.PathsD { Clipper2Lib.Clipper.MakePath(new double[] { 0, 0, 10, 0, 10, 10, 0, 10 }) };
var layers = MeshUtilities.GeometryOps.BuildInflatedLayersD(square, 1, 2, Geometry.ProcessMode.Both);
Console.WriteLine($"BuildInflatedLayersD: {layers.Count} layers, areas {string.Join(", ", layers.Select(l => Clipper2Lib.Clipper.Area(l).ToString("F1")))}");
// Nine vertices at x = 0..8 with y alternating 0 and 2, so every interior vertex is a turn.
var zigzag = new PolyLine3d(Enumerable.Range(0, 9).Select(i => new Vector3d(i, i % 2 == 0 ? 0 : 2, 0)));
var simplified = MeshUtilities.GeometryOps.SimplifyPolyline(zigzag, 0.5, out bool straight);
Console.WriteLine($"SimplifyPolyline: {zigzag.VertexCount} vertices -> {simplified.Item1.VertexCount}, straight {straight}");
Console.WriteLine($"ScorePolylineCurvature (flat path): {MeshUtilities.GeometryOps.ScorePolylineCurvature(new PolyLine3d(new[] { Vector3d.Zero, Vector3d.AxisX, 2 * Vector3d.AxisX })).smoothness}");
var nested = Box(10, 10);
// Size 6 shifted by 2 spans 2 to 8 on each axis, wholly inside the 0 to 10 box.
var inner = Box(6, 6, 2);
var combined = new DMesh3(nested);
// The outer box has 8 vertices, so the inner box's ids 0–7 become 8–15.
int shift = combined.VertexCount;
foreach (int v in inner.VertexIndices()) combined.AppendVertex(inner.GetVertex(v));
// Appending corners as c, b, a flips each inner triangle, so the inner box faces inward like a
// cavity.
foreach (int t in inner.TriangleIndices()) { var tri = inner.GetTriangle(t); combined.AppendTriangle(tri.c + shift, tri.b + shift, tri.a + shift); }
var (shells, distances) = MeshUtilities.GeometryOps.SplitClosedMesh(combined);
Console.WriteLine($"SplitClosedMesh (two nested boxes): {shells.VertexCount} vertices, {distances.Count} distances");
