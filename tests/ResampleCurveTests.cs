using System;
using System.Collections.Generic;
using System.Linq;
using a;
using a.am;
using CurveResampling;
using g4;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using Xunit;
using Vector3d = g4.Vector3d;

/// <summary>
/// Each test fills the component's five inputs on one path, solves once and checks the single
/// annotated curve it outputs, or its error messages.
/// </summary>
public class ResampleCurveTests
{
    private static List<double> Repeat(double value, int count) => Enumerable.Repeat(value, count).ToList();

    /// <summary>A closed 10 x 10 square (5 vertices, the last repeating the first) with every list set.</summary>
    private static AnnotatedCurve Square(bool withReference = true)
    {
        var curve = new AnnotatedCurve();
        curve.A(new PolyLine3d(new[] { new Vector3d(0, 0, 0), new Vector3d(10, 0, 0), new Vector3d(10, 10, 0), new Vector3d(0, 10, 0), new Vector3d(0, 0, 0) }));
        curve.C(Repeat(1, 5));
        // The last error case leaves this list out and passes an end value.
        if (withReference)
            curve.f(Repeat(2, 5));
        curve.a(Repeat(3, 5));
        curve.A(Repeat(4, 5));
        curve.j(Repeat(5, 5));
        // Four entries, one fewer than the five vertices, unlike every other list set here.
        curve.H(Repeat(6, 4));
        curve.d(Repeat(0.1, 5));
        curve.E(Repeat(0.2, 5));
        curve.e(Repeat(0.3, 5));
        curve.F(Repeat(0.4, 5));
        return curve;
    }

    private static readonly Point3d[] Open = { new Point3d(4, -1, 0), new Point3d(5, -2, 0), new Point3d(6, -1, 0) };

    /// <summary>
    /// Inputs left null stay empty. Each point array goes in as its own polyline curve.
    /// </summary>
    private static ResampleCurveComponent Resampler(AnnotatedCurve curve, Point3d[][] polylines, double[] start = null, double[] end = null, string role = null)
    {
        var component = new ResampleCurveComponent();
        var path = new GH_Path(0);
        component.Params.Input[0].AddData(path, new AnnotatedCurveGoo(curve));
        foreach (Point3d[] points in polylines)
            component.Params.Input[1].AddData(path, new GH_Curve(new PolylineCurve(points)));
        foreach (double value in start ?? new double[0])
            component.Params.Input[2].AddData(path, new GH_Number(value));
        foreach (double value in end ?? new double[0])
            component.Params.Input[3].AddData(path, new GH_Number(value));
        if (role != null)
            component.Params.Input[4].AddData(path, new GH_String(role));
        component.ComputeData();
        return component;
    }

    /// <summary>
    /// Fails on any error message and on anything but exactly one output item.
    /// </summary>
    private static AnnotatedCurve Result(GH_Component component)
    {
        Assert.Empty(component.RuntimeMessages(GH_RuntimeMessageLevel.Error));
        return Assert.IsType<AnnotatedCurveGoo>(Assert.Single(component.Params.Output[0].Data.AllData(true))).Value;
    }

    [Fact]
    public void AnOpenPolylineIsSplicedAsAnOutAndBackDetour()
    {
        AnnotatedCurve input = Square();
        AnnotatedCurve curve = Result(Resampler(input, new[] { Open }, start: new[] { 2.0 }, end: new[] { 7.0 }, role: "0.5, 0.6, 0.7, 0.8"));

        // 5 vertices + entry + 3 out + 2 back + exit.
        Assert.Equal(12, curve.a().VertexCount);
        // The input curve still has its five vertices after the solve.
        Assert.Equal(5, input.a().VertexCount);
        // (4, -1) projects onto the bottom edge at (4, 0). The path goes out through all three
        // points, comes back through two of them without repeating the tip (6, -1), returns to (4,
        // 0) and then continues to (10, 0).
        var expected = new[] { (0, 0), (4, 0), (4, -1), (5, -2), (6, -1), (5, -2), (4, -1), (4, 0), (10, 0) };
        Assert.Equal(expected, curve.a().Vertices.Take(9).Select(v => ((int)v.x, (int)v.y)));
        double halfVolume = Math.PI * 0.5;
        // The five polyline vertices take the new value. The entry and exit vertices keep the
        // square's 1.
        Assert.Equal(new[] { 1, 1, halfVolume, halfVolume, halfVolume, halfVolume, halfVolume, 1, 1, 1, 1, 1 }, curve.d());
        Assert.Equal(new double[] { 2, 2, 7, 7, 7, 7, 7, 2, 2, 2, 2, 2 }, curve.H());
        Assert.Equal(new double[] { 3, 0, 0, 0, 0, 0, 0, 0, 3, 3, 3, 3 }, curve.C());
        Assert.Equal(new double[] { 4, 1, 1, 1, 1, 1, 1, 1, 4, 4, 4, 4 }, curve.b());
        Assert.Equal(new double[] { 5, 0, 0, 0, 0, 0, 0, 0, 5, 5, 5, 5 }, curve.l());
        // Eleven entries for twelve vertices. The six segments from entry to exit get 0.
        Assert.Equal(new double[] { 6, 0, 0, 0, 0, 0, 0, 6, 6, 6, 6 }, curve.J());
        // The role string's first number lands on the five detour vertices.
        Assert.Equal(new[] { 0.1, 0.1, 0.5, 0.5, 0.5, 0.5, 0.5, 0.1, 0.1, 0.1, 0.1, 0.1 }, curve.F());
        // Index 4 is the tip (6, -1), where the detour turns back.
        Assert.Equal(0.6, curve.f()[4]);
        Assert.Equal(0.7, curve.G()[4]);
        Assert.Equal(0.8, curve.g()[4]);
        // The colours are recomputed per segment from the final geometry: flat segments give 0.5.
        Assert.Equal(Repeat(0.5, 11), curve.j());
    }

    [Fact]
    public void EachPolylineLandsAtItsOwnNearestSegmentAndAClosedOneIsNotWalkedBack()
    {
        Point3d[] closed = { new Point3d(4, 11, 0), new Point3d(5, 12, 0), new Point3d(6, 11, 0), new Point3d(4, 11, 0) };
        // The open polyline lies below the bottom edge and the closed one above the top edge, so
        // each goes to a different segment.
        AnnotatedCurve curve = Result(Resampler(Square(), new[] { Open, closed }));

        // 5 + (3 + 2 + 2) for the open polyline + (4 + 2) for the closed one.
        Assert.Equal(18, curve.a().VertexCount);
        List<Vector3d> vertices = curve.a().Vertices.ToList();
        // (4, 11) projects onto the top edge at (4, 10).
        int entry = vertices.FindIndex(v => v.x == 4 && v.y == 10);
        // The top edge runs from (10, 10) to (0, 10), so the entry follows (10, 10).
        Assert.Equal(new Vector3d(10, 10, 0), vertices[entry - 1]);
        // The four closed points (y = 11, 12, 11, 11) are followed directly by the return to y =
        // 10, with no walk back through them.
        Assert.Equal(new[] { 11.0, 12, 11, 11, 10 }, vertices.Skip(entry + 1).Take(5).Select(v => v.y));
        Assert.Equal(new Vector3d(0, 10, 0), vertices[entry + 6]);
        // With no start or end values, the closed polyline's vertices get a quarter of pi.
        Assert.Equal(Math.PI * 0.25, curve.d()[entry + 1], 12);
        Assert.Equal(17, curve.J().Count);
        Assert.All(new[] { curve.d(), curve.H(), curve.C(), curve.b(), curve.l(), curve.F(), curve.g() }, list => Assert.Equal(18, list.Count));
    }

    [Fact]
    public void ADetourFromTheSeamOfAClosedBaseAppendsItsPressureEntriesAtTheEnd()
    {
        // Off the origin, the seam's degenerate closing segment is the nearest one.
        var seam = new Vector3d(0.1, 0.2, 0);
        // Shifting every vertex by (0.1, 0.2) makes the repeated last vertex the seam, next to the
        // detour's first point.
        AnnotatedCurve square = Square();
        square.A(new PolyLine3d(square.a().Vertices.Select(vertex => vertex + seam)));
        // Four distinct values, so their order can be checked after the splice.
        square.H(new List<double> { 6, 7, 8, 9 });
        Point3d[] fromSeam = { new Point3d(0.1, 0.2, 0), new Point3d(-1, -1, 0), new Point3d(-2, 0, 0) };

        AnnotatedCurve curve = Result(Resampler(square, new[] { fromSeam }));

        Assert.Equal(12, curve.a().VertexCount);
        // Indices 0 to 4 are the shifted square and 5 is the entry. Index 6 is the seam point
        // itself, so (-1, -1) is at index 7.
        Assert.Equal(new Vector3d(-1, -1, 0), curve.a()[7]);
        // The base's four values stay first and in order. The detour's entries follow after them
        // instead of being inserted after the seam.
        Assert.Equal(new double[] { 6, 7, 8, 9, 6, 0, 0, 0, 0, 0, 0 }, curve.J());
    }

    [Fact]
    public void EachErrorPathStopsTheSolveWithoutOutput()
    {
        // The cases are: a one-point polyline, two start values, a negative start, a role with
        // three numbers, and an end value on a square without the reference list.
        var cases = new[]
        {
            Resampler(Square(), new[] { new[] { new Point3d(4, -1, 0) } }),
            Resampler(Square(), new[] { Open }, start: new[] { 1.0, 2.0 }),
            Resampler(Square(), new[] { Open }, start: new[] { -1.0 }),
            Resampler(Square(), new[] { Open }, role: "1 2 3"),
            Resampler(Square(withReference: false), new[] { Open }, end: new[] { 7.0 }),
        };
        foreach (ResampleCurveComponent component in cases)
        {
            Assert.Single(component.RuntimeMessages(GH_RuntimeMessageLevel.Error));
            Assert.Equal(0, component.Params.Output[0].Data.DataCount);
        }
    }
}
