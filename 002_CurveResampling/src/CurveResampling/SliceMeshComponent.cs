/*
 * Builds annotated curves from a list of source objects, one pass per source. Each pass fills or
 * scales the source's j() values, resamples, builds an AABB tree over source.A(), slices, cuts and
 * regroups the mesh into pieces, intersects faces with those pieces, and builds curves whose
 * per-vertex lists are remapped from the source. The first curve may get a start curve in front of
 * it, and an end curve may be merged into the last curve. Output trees get one branch per input
 * index. When the check on ProductionTeamFlag passes, six extra outputs are filled and each
 * stage's time is printed.
 */
using App.Text;
using g4;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using Vector3d = g4.Vector3d;

namespace CurveResampling {
  /// <summary>
  /// Grasshopper component that keeps the curves of the last solve in a field so that
  /// DrawViewportWires can show them between solves.
  /// </summary>
  public class SliceMeshComponent : ComponentBase {
    /// <summary>
    /// Polylines drawn in the viewport. SolveInstance clears this list at its start and then adds
    /// the curves of every source, so it holds all branches together. ClearData empties it as well.
    /// </summary>
    private List<Polyline> previewPolylines = new List<Polyline>();
    /// <summary>
    /// This name is passed to the same check in both RegisterOutputParams and SolveInstance. The
    /// extra outputs exist only if the check passed at registration.
    /// </summary>
    private const string ProductionTeamFlag = "FF_RLP_ProductionTeam";
    public SliceMeshComponent ()
      : base(StringTable.GetString44(), StringTable.GetString44(), StringTable.GetString45(), global::a.ComponentIcons.Qu, new Guid(StringTable.GetString51()), StringTable.GetString46(), null, ComponentCategory.qS) {
      this.qc = GH_Exposure.primary;
    }

    /// <summary>
    /// The first input is required and is read as a list. The second input is optional and may hold
    /// zero options, one option or one option per source, as SolveInstance resolves them.
    /// </summary>
    protected override void RegisterInputParams(GH_InputParamManager pManager) {
      pManager.AddGenericParameter(StringTable.GetString47(), StringTable.GetString47(), StringTable.GetString48(), GH_ParamAccess.list);
      int optionsIndex = pManager.AddGenericParameter(StringTable.GetString49(), StringTable.GetString49(), StringTable.GetString50(), GH_ParamAccess.list);
      pManager[optionsIndex].Optional = true;
    }

    /// <summary>
    /// Output 0 receives the sources and output 1 the curve tree. Outputs 2 to 7 are registered in
    /// the same order that SolveInstance later fills them by index.
    /// </summary>
    protected override void RegisterOutputParams(GH_OutputParamManager pManager) {
      pManager.AddGenericParameter(StringTable.GetString52(), StringTable.GetString52(), StringTable.GetString53(), GH_ParamAccess.list);
      pManager.AddGenericParameter(StringTable.GetString3(), StringTable.GetString3(), StringTable.GetString54(), GH_ParamAccess.tree);
      if (global::A.K.A().g().B(ProductionTeamFlag)) {
        pManager.AddGenericParameter(StringTable.GetString55(), StringTable.GetString55(), StringTable.GetString56(), GH_ParamAccess.tree);
        pManager.AddCurveParameter(StringTable.GetString57(), StringTable.GetString57(), StringTable.GetString58(), GH_ParamAccess.tree);
        pManager.AddMeshParameter(StringTable.GetString59(), StringTable.GetString59(), StringTable.GetString60(), GH_ParamAccess.tree);
        pManager.AddCurveParameter(StringTable.GetString61(), StringTable.GetString61(), StringTable.GetString62(), GH_ParamAccess.tree);
        pManager.AddMeshParameter(StringTable.GetString63(), StringTable.GetString63(), StringTable.GetString64(), GH_ParamAccess.tree);
        pManager.AddPointParameter(StringTable.GetString65(), StringTable.GetString65(), StringTable.GetString66(), GH_ParamAccess.tree);
      }
    }

    /// <summary>
    /// A missing or empty source list aborts the solve with an error before any output is set. A
    /// null source skips only its own index. An options count that fits none of the accepted cases
    /// aborts the whole solve, even if earlier sources already finished.
    /// </summary>
    protected override void SolveInstance(IGH_DataAccess DA) {
      bool debug = global::A.K.A().g().B(ProductionTeamFlag);
      List<global::a.am.a> sources = new List<global::a.am.a>();
      if (!DA.GetDataList(StringTable.GetString47(), sources) || sources.Count == 0) {
        this.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, StringTable.GetString67());
        return;
      }
      List<global::a.am.C> optionsList = new List<global::a.am.C>();
      DA.GetDataList(StringTable.GetString49(), optionsList);
      // These two trees are always produced. The six trees below stay null unless debug is true,
      // and every later use of them is guarded by the same flag.
      GH_Structure<global::a.ax> sourceTree = new GH_Structure<global::a.ax>();
      GH_Structure<global::a.AnnotatedCurveGoo> curveTree = new GH_Structure<global::a.AnnotatedCurveGoo>();
      // Cleared here so that a new solve does not draw the curves of the previous solve.
      this.previewPolylines.Clear();
      GH_Structure<GH_Mesh>? pieceMeshTree = null;
      GH_Structure<GH_Curve>? sliceCurveTree = null;
      GH_Structure<GH_Mesh>? groupMeshTree = null;
      GH_Structure<GH_Point>? slicePointTree = null;
      if (debug) {
        pieceMeshTree = new GH_Structure<GH_Mesh>();
        sliceCurveTree = new GH_Structure<GH_Curve>();
        groupMeshTree = new GH_Structure<GH_Mesh>();
        slicePointTree = new GH_Structure<GH_Point>();
      }
      GH_Structure<global::a.aX>? faceTree = null;
      GH_Structure<GH_Curve>? intersectionCurveTree = null;
      if (debug) {
        faceTree = new GH_Structure<global::a.aX>();
        intersectionCurveTree = new GH_Structure<GH_Curve>();
      }
      for (int index = 0; index < sources.Count; index++) {
        // The branch path is the input index. A skipped source leaves a gap, and each later branch
        // still lines up with its input position.
        GH_Path path = new GH_Path(index);
        // A null list element and a null result from aC() both end up in the error branch below.
        global::a.am.a source = sources[index]?.aC();
        if (source is null) {
          this.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, $"{StringTable.GetString18()}{index}{StringTable.GetString68()}");
          continue;
        }
        global::a.am.C options;
        // Options resolution, for example with three sources: no options gives a new default for
        // each source, one option is shared by all, three options are used one per source, and two
        // options produce an error and a return.
        if (optionsList.Count == 0) {
          options = new global::a.am.C();
        } else if (optionsList.Count == 1) {
          options = optionsList[0];
        } else if (optionsList.Count == sources.Count) {
          options = optionsList[index];
        } else {
          this.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, $"{StringTable.GetString69()}{optionsList.Count}{StringTable.GetString70()}{sources.Count}{StringTable.GetString39()}");
          return;
        }
        // The j() values are generated from the options only when the source has none. Values that
        // already exist are kept, and a Blank message records that.
        if (source.j() is null || source.j().Count == 0) {
          global::a.aR.A(source, options);
        } else {
          this.AddRuntimeMessage(GH_RuntimeMessageLevel.Blank, StringTable.GetString71());
        }
        // Every j() value is multiplied by options.iN. For example, the values [2, 4] with iN 0.5
        // become [1, 2].
        source.a(source.j().Select(value => value * options.iN).ToList());
        (List<Vector3d> resampledPoints, List<Vector3d> remainingPoints) = global::a.aH.A(source.A(), source.j(), false);
        source.a(resampledPoints);
        Stopwatch stopwatch = Stopwatch.StartNew();
        // The tree is built with TopDownMidpoint before the slice call, which receives it as an
        // argument. The stopwatch time covers both the build and the slice.
        DMeshAABBTree3 spatialTree = new DMeshAABBTree3(source.A());
        spatialTree.Build(DMeshAABBTree3.BuildStrategy.TopDownMidpoint, DMeshAABBTree3.ClusterPolicy.Default);
        (List<global::a.am.e> sliceCurves, List<List<global::a.am.d>> sliceGroups, List<double> sliceParameters, List<Vector3d> slicePoints) = global::a.aR.A(source, options, spatialTree);
        stopwatch.Stop();
        if (debug) {
          Rhino.RhinoApp.WriteLine($"{StringTable.GetString72()}{stopwatch.Elapsed.TotalMilliseconds.ToString(StringTable.GetString73())}{StringTable.GetString74()}");
        }
        // The model's absolute tolerance from the active Rhino document is passed as both
        // tolerance arguments of the cut.
        double tolerance = Rhino.RhinoDoc.ActiveDoc.ModelAbsoluteTolerance;
        List<DMesh3> pieces = new List<DMesh3>();
        List<List<int>> groupTriangles = new List<List<int>>();
        DMesh3 groupedMesh = new DMesh3(true, false, false, false);
        DMesh3 splitMesh = new DMesh3(true, false, false, false);
        // With no slice groups, the split and grouped meshes are copies of source.A(), and pieces
        // holds source.A() itself. groupTriangles stays empty, so no group meshes are extracted.
        if (sliceGroups.Count > 0) {
          stopwatch.Restart();
          (DMesh3 cutMesh, List<double> cutParameters, List<List<int>> cutGroups) = global::a.aR.A(source.A(), sliceGroups, source.j(), sliceParameters, tolerance, tolerance);
          splitMesh = cutMesh;
          stopwatch.Stop();
          if (debug) {
            Rhino.RhinoApp.WriteLine($"{StringTable.GetString75()}{stopwatch.Elapsed.TotalMilliseconds.ToString(StringTable.GetString73())}{StringTable.GetString74()}");
          }
          stopwatch.Restart();
          (DMesh3 regroupedMesh, List<DMesh3> regroupedPieces, List<List<int>> regroupedTriangles) = global::a.aR.A(splitMesh, cutGroups, cutParameters, sliceParameters);
          groupedMesh = regroupedMesh;
          pieces = regroupedPieces;
          groupTriangles = regroupedTriangles;
          stopwatch.Stop();
          if (debug) {
            Rhino.RhinoApp.WriteLine($"{StringTable.GetString76()}{stopwatch.Elapsed.TotalMilliseconds.ToString(StringTable.GetString73())}{StringTable.GetString74()}");
          }
        } else {
          splitMesh = new DMesh3(source.A(), false);
          groupedMesh = new DMesh3(source.A(), false);
          pieces.Add(source.A());
        }
        stopwatch.Restart();
        List<Mesh> groupMeshes = new List<Mesh>();
        // Builds one Rhino mesh per group by taking that group's triangle ids out of groupedMesh.
        for (var groupIndex = 0; groupIndex < groupTriangles.Count; groupIndex++)
        {
          var groupMesh = ExtractSubmesh(groupedMesh, groupTriangles[groupIndex]);
          groupMeshes.Add(Bb.A(groupMesh));
        }

        stopwatch.Stop();
        if (debug) {
          Rhino.RhinoApp.WriteLine($"{StringTable.GetString77()}{stopwatch.Elapsed.TotalMilliseconds.ToString(StringTable.GetString73())}{StringTable.GetString74()}");
        }
        stopwatch.Restart();
        List<global::a.am.F> faces = global::a.aR.a(source, options);
        stopwatch.Stop();
        if (debug) {
          Rhino.RhinoApp.WriteLine($"{StringTable.GetString78()}{stopwatch.Elapsed.TotalMilliseconds.ToString(StringTable.GetString73())}{StringTable.GetString74()}");
        }
        stopwatch.Restart();
        // Faces are intersected with the pieces, which are either the regrouped pieces or the
        // whole source mesh. The merged result, not the raw list, feeds the curve builder.
        List<global::a.am.f> intersections = global::a.aR.A(faces, pieces, tolerance);
        stopwatch.Stop();
        if (debug) {
          Rhino.RhinoApp.WriteLine($"{StringTable.GetString79()}{stopwatch.Elapsed.TotalMilliseconds.ToString(StringTable.GetString73())}{StringTable.GetString74()}");
        }
        stopwatch.Restart();
        List<global::a.am.f> mergedIntersections = global::a.aR.A(intersections, tolerance);
        stopwatch.Stop();
        if (debug) {
          Rhino.RhinoApp.WriteLine($"{StringTable.GetString80()}{stopwatch.Elapsed.TotalMilliseconds.ToString(StringTable.GetString73())}{StringTable.GetString74()}");
        }
        List<global::a.am.e> intersectionCurves = global::a.aR.A(intersections);
        if (options.iq) {
          intersectionCurves.ForEach(curve => curve.H());
        }
        stopwatch.Restart();
        List<global::a.am.AnnotatedCurve> curves = global::a.aR.A(source, mergedIntersections, options);
        stopwatch.Stop();
        if (debug) {
          Rhino.RhinoApp.WriteLine($"{StringTable.GetString81()}{stopwatch.Elapsed.TotalMilliseconds.ToString(StringTable.GetString73())}{StringTable.GetString74()}");
        }
        // Seven per-vertex lists of the source are remapped onto each curve, using the source mesh
        // and the curve's a() and b(). Only Item1 of each result is kept.
        for (int curveIndex = 0; curveIndex < curves.Count; curveIndex++) {
          List<double> mappedB = global::a.RangeRemapper.B.A(source.A(), source.b(), curves[curveIndex].a(), curves[curveIndex].b()).Item1;

          List<double> mappedR = global::a.RangeRemapper.B.A(source.A(), source.r(), curves[curveIndex].a(), curves[curveIndex].b()).Item1;

          List<double> mappedP = global::a.RangeRemapper.B.A(source.A(), source.p(), curves[curveIndex].a(), curves[curveIndex].b()).Item1;

          List<double> mappedUpperQ = global::a.RangeRemapper.B.A(source.A(), source.Q(), curves[curveIndex].a(), curves[curveIndex].b()).Item1;

          List<double> mappedQ = global::a.RangeRemapper.B.A(source.A(), source.q(), curves[curveIndex].a(), curves[curveIndex].b()).Item1;

          List<double> mappedUpperR = global::a.RangeRemapper.B.A(source.A(), source.R(), curves[curveIndex].a(), curves[curveIndex].b()).Item1;

          List<double> mappedS = global::a.RangeRemapper.B.A(source.A(), source.s(), curves[curveIndex].a(), curves[curveIndex].b()).Item1;

          // An empty mapped s list is replaced by 1.0 for every element of the curve's a(). For
          // example, a curve whose a() has five vertices gets five 1.0 values.
          if (mappedS.Count == 0)
            mappedS = Enumerable.Repeat(1.0, curves[curveIndex].a().Count()).ToList();
          curves[curveIndex].d(mappedP);
          curves[curveIndex].E(mappedUpperQ);
          curves[curveIndex].e(mappedQ);
          curves[curveIndex].F(mappedUpperR);
          curves[curveIndex].f(mappedR);
          curves[curveIndex].K(mappedS);
          curves[curveIndex].a(mappedB);
        }
        // When no curves were built, both are null and neither extension is made.
        global::a.am.AnnotatedCurve? firstCurve = curves.FirstOrDefault();
        global::a.am.AnnotatedCurve? lastCurve = curves.LastOrDefault();

        // The start curve is built only from firstCurve. It is placed before the other curves in
        // the output and is not merged into them.
        global::a.am.AnnotatedCurve? startCurve = null;
        if (options.il && firstCurve != null) {
          startCurve = global::a.aR.A(firstCurve);
        }
        global::a.am.AnnotatedCurve? endCurve = null;
        // A built end curve with no vertices only raises a warning. The guard below then skips the
        // join, so lastCurve is left unchanged.
        if (options.iM && lastCurve != null) {
          endCurve = global::a.aR.A(source, lastCurve);
          if (endCurve.a() == null || endCurve.a().VertexCount == 0) {
            this.AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, StringTable.GetString82());
          }
        }
        // The end curve's vertices are appended to a copy of lastCurve's polyline. Each list of
        // the end curve is then added to the matching list of lastCurve so that the lists keep
        // pace with the joined polyline.
        if (endCurve != null && endCurve.a() != null && endCurve.a().VertexCount > 0) {
          PolyLine3d endPolyline = endCurve.a();
          int vertexCount = endPolyline.VertexCount;
          // The four range lists are extended only if all four were already non-empty. If any of
          // them was empty, all four are left as they were.
          bool hasRanges = (lastCurve.F() != null && lastCurve.F().Count > 0) && lastCurve.f() != null && lastCurve.f().Count > 0 && lastCurve.G() != null && lastCurve.G().Count > 0 && lastCurve.g() != null && lastCurve.g().Count > 0;
          // lastCurve's final C value is repeated once for each end vertex, with 0.0 used when C
          // is empty. For example, three end vertices after a last value of 2.5 add [2.5, 2.5,
          // 2.5].
          double lastC = lastCurve.C() != null && lastCurve.C().Count > 0 ? lastCurve.C().Last() : 0.0;
          PolyLine3d joinedPolyline = new PolyLine3d(lastCurve.a());
          global::a.aO.A(joinedPolyline, endPolyline.Vertices, false);
          lastCurve.A(joinedPolyline);
          lastCurve.I(App.Native.MeshUtilities.A(-90, 90, 0, 1, lastCurve.I()));
          lastCurve.d().AddRange(endCurve.d());
          lastCurve.b().AddRange(endCurve.b());
          lastCurve.l().AddRange(endCurve.l());
          lastCurve.C().AddRange(Enumerable.Repeat(lastC, vertexCount));
          lastCurve.H().AddRange(endCurve.H());
          lastCurve.h().AddRange(global::a.RangeRemapper.B.A<double>(endPolyline, 1.0));
          if (hasRanges) {
            lastCurve.F().AddRange(global::a.RangeRemapper.B.A<double>(endPolyline, 0.5));
            lastCurve.f().AddRange(global::a.RangeRemapper.B.A<double>(endPolyline, 0.5));
            lastCurve.G().AddRange(global::a.RangeRemapper.B.A<double>(endPolyline, 0.0));
            lastCurve.g().AddRange(global::a.RangeRemapper.B.A<double>(endPolyline, 0.0));
          }
          lastCurve.J().AddRange(endCurve.J());
          // One extra j value goes in before the end curve's own j values at the join. It is the
          // end curve's first l value, or 1.0 when that list is empty.
          double firstL = endCurve.l().Count > 0 ? endCurve.l().First() : 1.0;
          lastCurve.j().Add(firstL);
          lastCurve.j().AddRange(endCurve.j());
          List<double> slopes = new List<double>();
          // Slope is 90 minus the angle between each normal and +Z. An upward normal gives 90, a
          // horizontal normal gives 0 and a downward normal gives -90, which matches the -90 and
          // 90 bounds passed to MeshUtilities.A.
          foreach (Vector3d normal in source.J()) {
            double angle = Vector3d.AngleD(normal, Vector3d.AxisZ);
            slopes.Add(90.0 - angle);
          }

          List<double> sourceSlopes = global::a.RangeRemapper.a(source.A(), slopes);

          // The slopes are mapped onto the joined polyline, so the vertices that came from the end
          // curve get slope values too.
          List<double> mappedSlopes = global::a.RangeRemapper.B.A(source.A(), sourceSlopes, lastCurve.a(), lastCurve.b()).Item1;
          lastCurve.i(new List<double>());
          // Neighbouring slope values are averaged, so n values give n-1 averages. For example,
          // [10, 20, 40] gives [15, 30].
          for (int segmentIndex = 0; segmentIndex < mappedSlopes.Count - 1; ++segmentIndex) {
            lastCurve.k().Add((mappedSlopes[segmentIndex] + mappedSlopes[segmentIndex + 1]) / 2.0);
          }

          lastCurve.J(App.Native.MeshUtilities.A(-90, 90, 0, 1, lastCurve.k()));
        }

        // The end curve is not added on its own because its vertices already sit inside lastCurve.
        // Each output curve gets the LAP value before output.
        List<global::a.am.AnnotatedCurve> outputCurves = new List<global::a.am.AnnotatedCurve>();
        if (startCurve != null)
          outputCurves.Add(startCurve);
        outputCurves.AddRange(curves);
        foreach (global::a.am.AnnotatedCurve curve in outputCurves)
          curve.A(global::a.am.AnnotatedCurve.A.LAP);

        sourceTree.Append(new global::a.ax(source), path);
        curveTree.AppendRange(outputCurves.Select((global::a.am.AnnotatedCurve curve) => new global::a.AnnotatedCurveGoo(curve)), path);

        // Each curve's g4 vertices are converted to Rhino points for the wire preview.
        this.previewPolylines.AddRange(outputCurves.Select((global::a.am.AnnotatedCurve curve) => new Polyline(curve.a().Vertices.Select(vertex => new Point3d(vertex.x, vertex.y, vertex.z)))));

        if (debug) {
          faceTree.AppendRange(faces.Select((global::a.am.F face) => new global::a.aX(face)), path);
          for (int intersectionIndex = 0; intersectionIndex < mergedIntersections.Count; ++intersectionIndex) {
            // Intersection curves get a two-level path of source index and intersection index, so
            // each merged intersection has its own branch.
            GH_Path intersectionPath = new GH_Path(index, intersectionIndex);
            intersectionCurveTree.AppendRange(mergedIntersections[intersectionIndex].a().Select((global::a.am.e curve) => new GH_Curve(new PolylineCurve(ToPolyline(curve)))), intersectionPath);
          }
        }

        if (debug) {
          List<Polyline> slicePolylines = sliceCurves.Select((global::a.am.e curve) => ToPolyline(curve)).ToList();
          sliceCurveTree.AppendRange(slicePolylines.Select((Polyline polyline) => new GH_Curve(new PolylineCurve(polyline))), path);
          List<Mesh> pieceMeshes = pieces.Select((DMesh3 piece) => Bb.A(piece)).ToList();
          pieceMeshTree.AppendRange(pieceMeshes.Select((Mesh mesh) => new GH_Mesh(mesh)), path);
          groupMeshTree.AppendRange(groupMeshes.Select((Mesh mesh) => new GH_Mesh(mesh)), path);
          slicePointTree.AppendRange(slicePoints.Select((Vector3d point) => new GH_Point(new Point3d(point.x, point.y, point.z))), path);
        }
      }
      // Output 0 is set by name from a tree that is passed as a plain enumerable. The other
      // outputs are set by index, and indices 2 to 7 follow the order in which they were
      // registered.
      DA.SetDataList(StringTable.GetString52(), (System.Collections.IEnumerable)sourceTree);
      DA.SetDataTree(1, curveTree);
      if (debug) {
        DA.SetDataTree(2, faceTree);
        DA.SetDataTree(3, intersectionCurveTree);
        DA.SetDataTree(4, pieceMeshTree);
        DA.SetDataTree(5, sliceCurveTree);
        DA.SetDataTree(6, groupMeshTree);
        DA.SetDataTree(7, slicePointTree);
      }
    }

    /// <summary>
    /// Copies the listed triangles into a new mesh. Ids that are not valid triangles are skipped.
    /// Vertices shared between triangles are added once through the map, so the triangles (0,1,2)
    /// and (2,1,3) give four vertices, not six. Every triangle is appended with group id -1.
    /// </summary>
    private static DMesh3 ExtractSubmesh(DMesh3 mesh, IEnumerable<int> triangleIds) {
      DMesh3 submesh = new DMesh3(true, false, false, false);
      Dictionary<int, int> vertexMap = new Dictionary<int, int>();
      foreach (int triangleId in triangleIds) {
        if (mesh.IsTriangle(triangleId)) {
          Index3i triangle = mesh.GetTriangle(triangleId);
          int id1 = GetOrAddVertex(triangle.a, vertexMap, mesh, ref submesh);
          int id2 = GetOrAddVertex(triangle.b, vertexMap, mesh, ref submesh);
          int id3 = GetOrAddVertex(triangle.c, vertexMap, mesh, ref submesh);
          submesh.AppendTriangle(id1, id2, id3, -1);
        }
      }
      return submesh;
    }

    public override bool IsPreviewCapable {
      get {
        return true;
      }
    }

    public override void ClearData() {
      base.ClearData();
      this.previewPolylines.Clear();
    }

    /// <summary>
    /// Draws nothing, so only the wires from DrawViewportWires appear in the viewport.
    /// </summary>
    public override void DrawViewportMeshes(IGH_PreviewArgs args) {
    }

    /// <summary>
    /// Hidden or locked components draw nothing. Otherwise every cached polyline from all branches
    /// is drawn in black at width 1.
    /// </summary>
    public override void DrawViewportWires(IGH_PreviewArgs args) {
      if (this.Hidden || this.Locked)
        return;
      Color wireColor = Color.Black;
      foreach (Polyline polyline in this.previewPolylines) {
        args.Display.DrawPolyline((IEnumerable<Point3d>)polyline, wireColor, 1);
      }
    }

    /// <summary>
    /// Converts the g4 vertices of the curve's A() polyline into Rhino points in the same order.
    /// </summary>
    internal static Polyline ToPolyline(global::a.am.e curve) {
      return new Polyline(curve.A().Vertices.Select(vertex => new Point3d(vertex.x, vertex.y, vertex.z)));
    }

    /// <summary>
    /// Returns the target id for a source vertex. The vertex is appended to the target mesh and
    /// recorded in the map only the first time it is seen.
    /// </summary>
    private static int GetOrAddVertex(
      int sourceVertexId,
      Dictionary<int, int> vertexMap,
      DMesh3 sourceMesh,
      ref DMesh3 targetMesh) {
      int vertexId;
      if (!vertexMap.TryGetValue(sourceVertexId, out vertexId)) {
        vertexId = targetMesh.AppendVertex(sourceMesh.GetVertex(sourceVertexId));
        vertexMap[sourceVertexId] = vertexId;
      }
      return vertexId;
    }
  }
}
