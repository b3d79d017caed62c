using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using App.Text;
using CurveResampling;
using g4;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Xunit;

namespace CurveResampling.Tests
{
    public class SliceMeshTests
    {
        /// <summary>
        /// Setting this environment variable to "1" adds six outputs and prints one timing line per
        /// step.
        /// </summary>
        private const string Flag = "FF_RLP_ProductionTeam";

        [Fact]
        public void SlicesABoxWithoutValuesIntoClosedLayersOnTheMeshBottomToTop()
        {
            // The box is 10 tall, so unit levels at z = 1 to 9 give nine curves.
            SliceMeshComponent component = Solve(new[] { WithChannels(Box(4, 10, 2)) });

            Assert.Equal(2, component.Params.Output.Count);
            // One source gives one branch.
            Assert.Equal(1, component.Params.Output[1].Data.PathCount);
            List<a.am.AnnotatedCurve> curves = Curves(component, 0);
            Assert.Equal(9, curves.Count);
            double tolerance = Rhino.RhinoDoc.ActiveDoc.ModelAbsoluteTolerance;
            for (int i = 0; i < curves.Count; i++)
            {
                PolyLine3d line = curves[i].a();
                Assert.True(line.VertexCount >= 4);
                Assert.Equal(line[0], line[line.VertexCount - 1]);
                // Curve i lies at z = i + 1, so the curves run bottom to top.
                Assert.All(line, point => Assert.InRange(point.z, i + 1 - tolerance, i + 1 + tolerance));
                Assert.All(line, point => Assert.True(OnBox(point, 4, 10, tolerance)));
                AssertListCounts(curves[i]);
            }
            // One polyline is drawn per curve. A hidden or locked component draws none.
            Assert.Equal(9, Drawn(component));
            component.Hidden = true;
            Assert.Equal(0, Drawn(component));
            component.Hidden = false;
            component.Locked = true;
            Assert.Equal(0, Drawn(component));
        }

        [Fact]
        public void PairsOptionsWithSourcesAndSlicesGivenValuesScaled()
        {
            var valued = new a.am.a(Box(4, 10, 1));
            // The second source's value at each vertex is that vertex's x.
            valued.a(valued.A().VertexIndices().Select(vertex => valued.A().GetVertex(vertex).x).ToList());

            // One options object per source, paired in order.
            SliceMeshComponent component = Solve(new[] { new a.am.a(Box(4, 10, 1)), valued }, new a.am.C(), new a.am.C { iN = 2 });

            Assert.Equal(2, component.Params.Output[1].Data.PathCount);
            Assert.Equal(9, Curves(component, 0).Count);
            List<a.am.AnnotatedCurve> curves = Curves(component, 1);
            // Doubling x values from 0 to 4 gives 0 to 8, so levels 1 to 7 give seven curves, and
            // curve i sits at x = (i + 1) / 2.
            Assert.Equal(7, curves.Count);
            for (int i = 0; i < curves.Count; i++)
                Assert.All(curves[i].a(), point => Assert.Equal((i + 1) / 2.0, point.x, 9));
            var scaled = (a.ax)component.Params.Output[0].Data.AllData(true).ElementAt(1);
            Assert.Equal(valued.j().Select(value => value * 2), scaled.Value.j());
            Assert.Single(component.RuntimeMessages(GH_RuntimeMessageLevel.Blank));
        }

        [Fact]
        public void OptionsAddTheStartExtensionAppendTheTopRimAndReverseTheCurves()
        {
            List<a.am.AnnotatedCurve> plain = Curves(Solve(new[] { WithChannels(Box(4, 10, 1)) }), 0);
            var options = new a.am.C { il = true, iM = true, iq = true };

            List<a.am.AnnotatedCurve> curves = Curves(Solve(new[] { WithChannels(Box(4, 10, 1)) }, options), 0);

            Assert.Equal(plain.Count + 1, curves.Count);
            // The last plain curve is skipped because the options extend it.
            for (int i = 0; i + 1 < plain.Count; i++)
                Assert.Equal(Enumerable.Reverse(plain[i].a()), curves[i + 1].a());
            PolyLine3d start = curves[0].a();
            // The added start curve ends where the first reversed layer begins.
            Assert.Equal(curves[1].a()[0], start[start.VertexCount - 1]);
            AssertListCounts(curves[0]);
            a.am.AnnotatedCurve last = curves.Last();
            int count = plain.Last().a().VertexCount;
            Assert.Equal(Enumerable.Reverse(plain.Last().a()), last.a().Take(count));
            // Five rim vertices at z = 10 are appended to the reversed last layer.
            Assert.Equal(count + 5, last.a().VertexCount);
            Assert.All(last.a().Skip(count), point => Assert.Equal(10, point.z));
            AssertListCounts(last);
            // This list has one entry per segment: count + 5 vertices give count + 4 entries.
            Assert.Equal(count + 4, last.k().Count);
        }

        [Fact]
        public void EndExtensionWithoutARimWarnsAndLeavesTheLastCurve()
        {
            // The pyramid's top is one apex, so there is no rim to append. The last curve stays a
            // closed square of five vertices.
            SliceMeshComponent component = Solve(new[] { new a.am.a(Pyramid()) }, new a.am.C { iM = true });

            Assert.Single(component.RuntimeMessages(GH_RuntimeMessageLevel.Warning));
            Assert.Equal(5, Curves(component, 0).Last().a().VertexCount);
        }

        [Fact]
        public void AMeshBelowOneLayerKeepsItsSourceWithNoCurvesOrExtensions()
        {
            // At 0.5 tall the box gives no curves, yet the source still comes out once, and the
            // extension options raise no warning.
            SliceMeshComponent component = Solve(new[] { new a.am.a(Box(4, 0.5, 1)) }, new a.am.C { il = true, iM = true });

            Assert.Equal(1, component.Params.Output[0].Data.DataCount);
            Assert.Empty(Curves(component, 0));
            Assert.Empty(component.RuntimeMessages(GH_RuntimeMessageLevel.Warning));
        }

        [Fact]
        public void FlagRegistersAndFillsTheDiagnosticOutputsAndPrintsStepTimes()
        {
            var output = new StringWriter();
            TextWriter previous = Console.Out;
            SliceMeshComponent component;
            // The flag is cleared in finally so that later solves run without the diagnostic
            // outputs.
            Environment.SetEnvironmentVariable(Flag, "1");
            try
            {
                Console.SetOut(output);
                component = Solve(new[] { new a.am.a(Box(4, 10, 1)) });
            }
            finally
            {
                Console.SetOut(previous);
                Environment.SetEnvironmentVariable(Flag, null);
            }

            Assert.Equal(8, component.Params.Output.Count);
            Assert.All(component.Params.Output.Skip(2), param => Assert.True(param.Data.DataCount > 0));
            // Eight non-empty timing lines reach the captured console.
            Assert.Equal(8, output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries).Length);
        }

        [Fact]
        public void NoSourcesOrAnOptionsCountMatchingNeitherStopWithAnError()
        {
            SliceMeshComponent empty = Solve(Array.Empty<a.am.a>());
            // The error must be the very string the table returns, not just an equal one.
            Assert.Same(StringTable.GetString67(), Assert.Single(empty.RuntimeMessages(GH_RuntimeMessageLevel.Error)));

            var box = new a.am.a(Box(4, 10, 1));
            // Two sources with three options objects matches neither count.
            SliceMeshComponent mismatched = Solve(new[] { box, box }, new a.am.C(), new a.am.C(), new a.am.C());
            Assert.Single(mismatched.RuntimeMessages(GH_RuntimeMessageLevel.Error));
            Assert.Equal(0, mismatched.Params.Output[1].Data.DataCount);
        }

        [Fact]
        public void CutKeepsEachTriangleInOneBandWithSharedCrossingsAndPiecesGoBottomUp()
        {
            var source = new a.am.a(Box(4, 10, 2));
            a.aR.A(source, new a.am.C());
            var (_, groups, levels, _) = a.aR.A(source, new a.am.C(), null);

            var (cut, values, onLevels) = a.aR.A(source.A(), groups, source.j(), levels, 1e-3, 1e-3);

            // A 10-tall box gives levels 1 to 9.
            Assert.Equal(Enumerable.Range(1, 9).Select(level => (double)level), levels);
            // No level may fall strictly between a triangle's lowest and highest corner values.
            foreach (int triangle in cut.TriangleIndices())
            {
                Index3i corners = cut.GetTriangle(triangle);
                double[] corner = { values[corners.a], values[corners.b], values[corners.c] };
                Assert.DoesNotContain(levels, level => level > corner.Min() && level < corner.Max());
            }
            Assert.True(cut.IsClosed());
            // 12 box vertices plus 8 crossings on each of eight levels. Level 5 cuts at the
            // existing middle row, so it reuses those 4 vertices.
            Assert.Equal(12 + 8 * 8, cut.VertexCount);
            Assert.Equal(4, onLevels[4].Count);
            for (int i = 0; i < levels.Count; i++)
                Assert.All(onLevels[i], vertex => Assert.Equal(levels[i], values[vertex]));

            // Nine levels give ten bands.
            var (regrouped, pieces, bands) = a.aR.A(cut, onLevels, values, levels);

            Assert.Equal(10, pieces.Count);
            for (int band = 0; band < bands.Count; band++)
            {
                Assert.All(bands[band], triangle => Assert.Equal(band, regrouped.GetTriangleGroup(triangle)));
                // Band b lies between z = b and z = b + 1.
                Assert.All(pieces[band].VertexIndices(), vertex => Assert.InRange(pieces[band].GetVertex(vertex).z, band - 1e-9, band + 1 + 1e-9));
            }
        }

        [Fact]
        public void EachLevelMeetsTheFirstPieceOnceAndOpenPiecesMergeIntoALoop()
        {
            var source = new a.am.a(Box(4, 10, 1));
            a.aR.A(source, new a.am.C());
            var (_, groups, levels, _) = a.aR.A(source, new a.am.C(), null);
            var (cut, values, onLevels) = a.aR.A(source.A(), groups, source.j(), levels, 1e-3, 1e-3);
            List<DMesh3> pieces = a.aR.A(cut, onLevels, values, levels).Item2;

            List<a.am.f> intersections = a.aR.A(a.aR.a(source, new a.am.C()), pieces, 1e-3);

            // With the 1-row box, level i meets piece i in exactly one loop.
            Assert.Equal(Enumerable.Range(0, 9), intersections.Select(intersection => intersection.Level));
            Assert.Equal(Enumerable.Range(0, 9), intersections.Select(intersection => intersection.Piece));
            Assert.All(intersections, intersection => Assert.Single(intersection.a()));

            var first = new a.am.e(new PolyLine3d(new[] { new Vector3d(0, 0, 0), new Vector3d(1, 0, 0), new Vector3d(1, 1, 0) }));
            // The ends of this second half are off by 0.0005 in z, within the 1e-3 tolerance of
            // the first half's ends.
            var second = new a.am.e(new PolyLine3d(new[] { new Vector3d(0, 0, 0.0005), new Vector3d(0, 1, 0), new Vector3d(1, 1, 0.0005) }));
            var open = new List<a.am.f> { new a.am.f(0, 0, new List<a.am.e> { first, second }) };

            a.am.e merged = Assert.Single(Assert.Single(a.aR.A(open, 1e-3)).a());

            // The merge keeps the first object and closes it. The second half's off-level
            // endpoints are dropped in favour of the first half's points.
            Assert.Same(first, merged);
            Assert.Equal(new[] { new Vector3d(0, 0, 0), new Vector3d(1, 0, 0), new Vector3d(1, 1, 0), new Vector3d(0, 1, 0), new Vector3d(0, 0, 0) }, merged.A());
        }

        [Fact]
        public void ValuesMapOntoCurvesFromVerticesOrTriangles()
        {
            // A 2 by 2 square made of two triangles.
            var mesh = new DMesh3();
            foreach (var (x, y) in new[] { (0.0, 0.0), (2.0, 0.0), (2.0, 2.0), (0.0, 2.0) })
                mesh.AppendVertex(new Vector3d(x, y, 0));
            mesh.AppendTriangle(0, 1, 2);
            mesh.AppendTriangle(0, 2, 3);
            // The curve's points are (1.5, 0.5) above triangle 0, (0.5, 1.5) in triangle 1, and
            // (3, 1) outside the mesh.
            var curve = new PolyLine3d(new[] { new Vector3d(1.5, 0.5, 1), new Vector3d(0.5, 1.5, 0), new Vector3d(3, 1, 0) });

            // Vertices 0 and 2 are shared by both triangles, so they average to 2. Vertices 1 and
            // 3 take their single triangle's 1 and 3.
            Assert.Equal(new[] { 2.0, 1, 2, 3 }, a.RangeRemapper.a(mesh, new List<double> { 1, 3 }));
            List<double> interpolated = a.RangeRemapper.B.A(mesh, new List<double> { 0, 2, 2, 0 }, curve, null).Item1;
            // The vertex values equal x, so the points give 1.5 and 0.5, and the point outside at
            // x = 3 gives the edge value 2.
            Assert.Equal(new[] { 1.5, 0.5, 2.0 }, interpolated.Select(value => Math.Round(value, 9)));
            // Two values, one per triangle. The outside point takes triangle 0's value.
            Assert.Equal(new[] { 1.0, 3, 1 }, a.RangeRemapper.B.A(mesh, new List<double> { 1, 3 }, curve, null).Item1);
            Assert.Empty(a.RangeRemapper.B.A(mesh, new List<double>(), curve, null).Item1);
        }

        /// <summary>
        /// Every source and option goes on path 0. With no options passed, input 1 stays empty.
        /// </summary>
        private static SliceMeshComponent Solve(IEnumerable<a.am.a> sources, params a.am.C[] options)
        {
            var component = new SliceMeshComponent();
            foreach (a.am.a source in sources)
                component.Params.Input[0].AddData(new GH_Path(0), new a.ax(source));
            foreach (a.am.C option in options)
                component.Params.Input[1].AddData(new GH_Path(0), option);
            component.ComputeData();
            return component;
        }

        private static List<a.am.AnnotatedCurve> Curves(SliceMeshComponent component, int branch)
        {
            return component.Params.Output[1].Data.get_Branch(new GH_Path(branch)).Cast<a.AnnotatedCurveGoo>().Select(goo => goo.Value).ToList();
        }

        private static int Drawn(SliceMeshComponent component)
        {
            var args = new GH_PreviewArgs();
            component.DrawViewportWires(args);
            return args.Display.DrawnPolylines.Count;
        }

        /// <summary>
        /// Ten lists hold one value per vertex and three hold one value per segment.
        /// </summary>
        private static void AssertListCounts(a.am.AnnotatedCurve curve)
        {
            int count = curve.a().VertexCount;
            foreach (List<double> list in new[] { curve.d(), curve.H(), curve.C(), curve.b(), curve.l(), curve.F(), curve.f(), curve.G(), curve.g(), curve.h() })
                Assert.Equal(count, list.Count);
            foreach (List<double> list in new[] { curve.J(), curve.I(), curve.j() })
                Assert.Equal(count - 1, list.Count);
        }

        private static bool OnBox(Vector3d point, double size, double height, double tolerance)
        {
            bool inside = point.x >= -tolerance && point.x <= size + tolerance && point.y >= -tolerance && point.y <= size + tolerance && point.z >= -tolerance && point.z <= height + tolerance;
            // Inside the tolerance-grown box and within tolerance of at least one face.
            return inside && new[] { point.x, point.y, size - point.x, size - point.y, point.z, height - point.z }.Any(distance => Math.Abs(distance) <= tolerance);
        }

        /// <summary>A source whose seven channels hold one value per vertex.</summary>
        private static a.am.a WithChannels(DMesh3 mesh)
        {
            var source = new a.am.a(mesh);
            // Each of the seven channels gets 0.5 for every vertex.
            foreach (List<double> channel in new[] { source.b(), source.r(), source.p(), source.Q(), source.q(), source.R(), source.s() })
                channel.AddRange(Enumerable.Repeat(0.5, mesh.VertexCount));
            return source;
        }

        /// <summary>A closed, outward-facing box on the origin; its sides are split into rows.</summary>
        private static DMesh3 Box(double size, double height, int rows)
        {
            var mesh = new DMesh3();
            for (int row = 0; row <= rows; row++)
                foreach (var (x, y) in new[] { (0.0, 0.0), (size, 0.0), (size, size), (0.0, size) })
                    mesh.AppendVertex(new Vector3d(x, y, height * row / rows));
            // The bottom is wound to face down and the top to face up.
            mesh.AppendTriangle(0, 3, 2);
            mesh.AppendTriangle(0, 2, 1);
            int top = 4 * rows;
            mesh.AppendTriangle(top, top + 1, top + 2);
            mesh.AppendTriangle(top, top + 2, top + 3);
            for (int row = 0; row < rows; row++)
            {
                for (int i = 0; i < 4; i++)
                {
                    // (i + 1) % 4 wraps the fourth side back to corner 0 of the same ring. The
                    // ring above is 4 indices higher.
                    int a = 4 * row + i, b = 4 * row + (i + 1) % 4;
                    mesh.AppendTriangle(a, b, b + 4);
                    mesh.AppendTriangle(a, b + 4, a + 4);
                }
            }
            return mesh;
        }

        /// <summary>A closed square pyramid, 4 wide and 10 tall: its top is a single apex.</summary>
        private static DMesh3 Pyramid()
        {
            var mesh = new DMesh3();
            foreach (var (x, y) in new[] { (0.0, 0.0), (4.0, 0.0), (4.0, 4.0), (0.0, 4.0) })
                mesh.AppendVertex(new Vector3d(x, y, 0));
            mesh.AppendVertex(new Vector3d(2, 2, 10));
            mesh.AppendTriangle(0, 3, 2);
            mesh.AppendTriangle(0, 2, 1);
            for (int i = 0; i < 4; i++)
                mesh.AppendTriangle(i, (i + 1) % 4, 4);
            return mesh;
        }
    }
}
