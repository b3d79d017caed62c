/*
 * Grasshopper component that splices extra polylines into annotated base curves. Each input
 * polyline is attached to the base in the same path whose original geometry lies nearest the
 * polyline's first vertex, and it enters and leaves the base through a pair of connector vertices
 * at the projected point. SolveInstance first checks that the curve, start, end and role trees
 * line up with the first path indices of the annotated-curve tree. Then, path by path, it copies
 * each base's per-vertex and per-segment lists, splices every curve in turn, scores curvature and
 * appends every base under its original path. Any failed check adds an error and returns before
 * the output tree is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using a;
using g4;
using App.Text;

namespace CurveResampling
{
    /// <summary>
    /// The other members only register the component and its parameters; the whole algorithm lives
    /// in SolveInstance.
    /// </summary>
    public class ResampleCurveComponent : ComponentBase
    {
        /// <summary>
        /// All display strings come from StringTable. The GUID argument is parsed from a
        /// string-table entry with the System.Guid string constructor, which throws FormatException
        /// if that entry is not a valid GUID.
        /// </summary>
        public ResampleCurveComponent()
            : base(
                StringTable.GetString0(),
                StringTable.GetString0(),
                StringTable.GetString1(),
                ComponentIcons.QW,
                new System.Guid(StringTable.GetString5()),
                StringTable.GetString2(),
                null,
                ComponentBase.ComponentCategory.qS
            )
        { qc = GH_Exposure.tertiary; }

        /// <summary>
        /// Five tree-access inputs, the last three optional. Each parameter uses one string as both
        /// name and nickname, and SolveInstance looks the trees up by that same string, so a change
        /// here must be matched there.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Registered as generic because SolveInstance casts each item to a.AnnotatedCurveGoo
            // itself and skips items that do not cast.
            pManager.AddGenericParameter(StringTable.GetString3(), StringTable.GetString3(), StringTable.GetString4(), GH_ParamAccess.tree);
            pManager.AddCurveParameter(StringTable.GetString6(), StringTable.GetString6(), StringTable.GetString7(), GH_ParamAccess.tree);
            // Start values set the value written into baseH for each spliced vertex. Without them
            // every spliced vertex uses a diameter of 1.
            var start = pManager.AddNumberParameter(StringTable.GetString8(), StringTable.GetString8(), StringTable.GetString9(), GH_ParamAccess.tree);
            pManager[start].Optional = true;
            // End values feed baseHRef for spliced vertices, so they are only accepted for a base
            // whose H() list matches its current vertex count.
            var end = pManager.AddNumberParameter(StringTable.GetString10(), StringTable.GetString10(), StringTable.GetString11(), GH_ParamAccess.tree);
            pManager[end].Optional = true;
            // Role text is parsed by ValueListParser into four lists that replace the tilt values
            // of spliced vertices. It is only accepted for a base that carries the F, f, G and g
            // lists.
            var roles = pManager.AddTextParameter(StringTable.GetString12(), StringTable.GetString12(), StringTable.GetString13(), GH_ParamAccess.tree);
            pManager[roles].Optional = true;
        }

        /// <summary>
        /// Single output, set by index at the end of SolveInstance. It holds the modified annotated
        /// curves under the paths they arrived on.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(StringTable.GetString3(), StringTable.GetString3(), StringTable.GetString14(), GH_ParamAccess.tree);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Only the annotated-curve input aborts the solve when it is missing. The other four
            // trees are fetched without checking the return value.
            if (!DA.GetDataTree<IGH_Goo>(StringTable.GetString3(), out GH_Structure<IGH_Goo> inputTree))
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, StringTable.GetString15());
                return;
            }

            DA.GetDataTree<GH_Curve>(StringTable.GetString6(), out GH_Structure<GH_Curve> curveTree);

            DA.GetDataTree<GH_Number>(StringTable.GetString8(), out GH_Structure<GH_Number> startTree);
            // Records whether any start value was supplied at all. A curve whose fallback read
            // then finds nothing is reported as an error instead of silently using the default
            // diameter.
            bool hasStartValues = startTree != null && startTree.DataCount > 0;

            DA.GetDataTree<GH_Number>(StringTable.GetString10(), out GH_Structure<GH_Number> endTree);

            DA.GetDataTree<GH_String>(StringTable.GetString12(), out GH_Structure<GH_String> rolesTree);

            // Collects the distinct first path index of the annotated-curve branches; e.g. paths
            // {0;0}, {0;1} and {2;0} give {0, 2} and pathCount 2. Only this first index is used in
            // all later matching.
            var pathIndices = new HashSet<int>(inputTree.Paths.Where(path => path.Indices.Length > 0).Select(path => path.Indices[0]));
            int pathCount = pathIndices.Count;

            // With several first indices, every non-empty curve path must begin with one of them.
            // With one or none, the curve tree must instead resolve to a single branch for index 0
            // through FindSingleBranchIndex.
            if (pathCount > 1)
            {
                foreach (var path in curveTree.Paths)
                {
                    if (path.Indices.Length != 0 && !pathIndices.Contains(path.Indices[0]))
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, StringTable.GetString16());
                        return;
                    }
                }
            }
            else if (!TreeValueReader.FindSingleBranchIndex(curveTree, 0, pathCount, out _))
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, StringTable.GetString17());
                return;
            }

            // Filled across all paths and written only after every branch has passed its checks.
            GH_Structure<IGH_Goo> result = new GH_Structure<IGH_Goo>();

            // Each branch is handled on its own: its bases are gathered, the matching curves are
            // spliced into them, and the bases are emitted under the same path.
            for (int i = 0; i < inputTree.PathCount; ++i)
            {
                var path = inputTree.Paths[i];
                int pathIndex = path.Indices[0];
                var branch = inputTree.Branches[i];
                // An empty branch contributes nothing to the output.
                if (branch.Count == 0)
                    continue;

                // Parallel lists indexed by the base's position in this branch. keepIndex maps
                // each original vertex index to its current index in the growing ring. The other
                // lists hold copies of the base's values taken before any splicing, used as
                // interpolation sources.
                var baseList = new List<a.am.AnnotatedCurve>();
                var baseCurveList = new List<DCurve3>();
                var keepIndex = new List<List<int>>();
                var hOriginalList = new List<List<double>>();
                var hReferenceList = new List<List<double>>();
                var speedList = new List<List<double>>();
                var slewList = new List<List<double>>();
                var flowList = new List<List<double>>();
                var pressList = new List<List<double>>();
                var tiltFrontList = new List<List<double>>();
                var tiltSideList = new List<List<double>>();
                var plyList = new List<List<double>>();
                var tipList = new List<List<double>>();

                foreach (var item in branch)
                {
                    // Items that are not annotated curves, or whose value is null, are skipped and
                    // are missing from the output.
                    var baseData = (item as a.AnnotatedCurveGoo)?.Value;
                    if (baseData == null)
                        continue;
                    // A base needs at least two vertices, i.e. one segment.
                    if (baseData.a() == null || baseData.a().VertexCount < 2)
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, StringTable.GetString18() + pathIndex + StringTable.GetString19());
                        return;
                    }
                    // d() is required, one value per vertex. H, C and l below are optional
                    // per-vertex lists: null or empty is accepted, any other length is an error.
                    if (baseData.d() == null || baseData.d().Count != baseData.a().VertexCount)
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, StringTable.GetString20() + pathIndex + StringTable.GetString21());
                        return;
                    }
                    if (baseData.H() != null && baseData.H().Count > 0 && baseData.H().Count != baseData.a().VertexCount)
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, StringTable.GetString20() + pathIndex + StringTable.GetString22());
                        return;
                    }
                    if (baseData.C() != null && baseData.C().Count > 0 && baseData.C().Count != baseData.a().VertexCount)
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, StringTable.GetString20() + pathIndex + StringTable.GetString23());
                        return;
                    }
                    // Segment count of the base, used to validate the per-segment J() list; e.g. 6
                    // vertices need 5 entries.
                    int segCount = Math.Max(0, baseData.a().VertexCount - 1);
                    if (baseData.l() != null && baseData.l().Count > 0 && baseData.l().Count != baseData.a().VertexCount)
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, StringTable.GetString20() + pathIndex + StringTable.GetString24());
                        return;
                    }
                    if (baseData.J() != null && baseData.J().Count > 0 && baseData.J().Count != segCount)
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, StringTable.GetString20() + pathIndex + StringTable.GetString25());
                        return;
                    }
                    // F, f, G and g form one group: if any of them is non-empty, all four must
                    // exist and match the vertex count.
                    bool frontPresent = (baseData.F() != null && baseData.F().Count > 0) ||
                                        (baseData.f() != null && baseData.f().Count > 0) ||
                                        (baseData.G() != null && baseData.G().Count > 0) ||
                                        (baseData.g() != null && baseData.g().Count > 0);
                    if (frontPresent)
                    {
                        if (baseData.F() == null || baseData.F().Count != baseData.a().VertexCount ||
                            baseData.f() == null || baseData.f().Count != baseData.a().VertexCount ||
                            baseData.G() == null || baseData.G().Count != baseData.a().VertexCount ||
                            baseData.g() == null || baseData.g().Count != baseData.a().VertexCount)
                        {
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, StringTable.GetString20() + pathIndex + StringTable.GetString26());
                            return;
                        }
                    }

                    // The object returned by O() is the one later mutated by splicing and appended
                    // to the output.
                    baseList.Add(baseData.O());
                    // baseGeom is built from the unmodified vertices and is only queried below.
                    // Nearest-base search and interpolation therefore use the original shape even
                    // after earlier curves were spliced into the same base.
                    var baseGeom = CurveConverter.A(baseData.a());
                    baseCurveList.Add(baseGeom);
                    // Starts as the identity 0..n-1. After each splice, entries at or after the
                    // insertion point are shifted by the number of vertices inserted.
                    keepIndex.Add(Enumerable.Range(0, baseGeom.VertexCount).ToList());

                    // new List copies, so values written back into the base later do not change
                    // these reference lists.
                    hOriginalList.Add(new List<double>(baseData.d()));
                    hReferenceList.Add(baseData.H() != null ? new List<double>(baseData.H()) : new List<double>());
                    speedList.Add(baseData.C() != null ? new List<double>(baseData.C()) : new List<double>());
                    slewList.Add(baseData.b() != null ? new List<double>(baseData.b()) : new List<double>());
                    flowList.Add(baseData.l() != null ? new List<double>(baseData.l()) : new List<double>());
                    pressList.Add(baseData.J() != null ? new List<double>(baseData.J()) : new List<double>());
                    tiltFrontList.Add(baseData.F() != null ? new List<double>(baseData.F()) : new List<double>());
                    tiltSideList.Add(baseData.f() != null ? new List<double>(baseData.f()) : new List<double>());
                    plyList.Add(baseData.G() != null ? new List<double>(baseData.G()) : new List<double>());
                    tipList.Add(baseData.g() != null ? new List<double>(baseData.g()) : new List<double>());
                }

                var curves = new List<GH_Curve>();
                if (curveTree != null)
                {
                    // The path's curve branch is resolved once. Then every curve path whose first
                    // index equals it is concatenated, so curves from {k;0} and {k;1} are both
                    // spliced into path k's bases.
                    if (!TreeValueReader.FindSingleBranchIndex(curveTree, pathIndex, pathCount, out int curveBranch))
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, StringTable.GetString17());
                        return;
                    }
                    for (int p = 0; p < curveTree.PathCount; ++p)
                    {
                        if (curveTree.Paths[p].Indices.Length > 0 && curveTree.Paths[p].Indices[0] == curveBranch)
                            curves.AddRange(curveTree.Branches[p]);
                    }
                }
                // curveCount and each curve's position are passed to ReadValuesWithFallback when
                // the value trees are read.
                int curveCount = curves.Count;

                for (int curveIndex = 0; curveIndex < curves.Count; curveIndex++)
                {
                    // A null entry is skipped but still uses up an index, so branchIndex stays the
                    // curve's position in the gathered list.
                    var polyRhino = curves[curveIndex]?.Value;
                    if (polyRhino == null)
                        continue;

                    int branchIndex = curveIndex;
                    // Only curves that convert to a polyline are accepted; any other curve aborts
                    // the solve.
                    if (!polyRhino.TryGetPolyline(out Rhino.Geometry.Polyline polyline))
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, StringTable.GetString27() + pathIndex + StringTable.GetString28() + branchIndex + StringTable.GetString29());
                        return;
                    }
                    if (polyline.Count < 2)
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, StringTable.GetString27() + pathIndex + StringTable.GetString28() + branchIndex + StringTable.GetString30());
                        return;
                    }
                    bool closed = polyline.IsClosed;
                    var inCurve = PolylineConverter.A(polyline);
                    int origCount = inCurve.VertexCount;
                    // Order in which the curve's vertices are spliced. A closed curve is walked
                    // once. An open one is walked out and back, e.g. 4 vertices give
                    // 0,1,2,3,2,1,0, so the detour returns to its start before the exit connector.
                    var baseKeepSeq = new List<int>();
                    for (int k = 0; k < origCount; k++)
                        baseKeepSeq.Add(k);
                    if (!closed && origCount > 1)
                    {
                        for (int k = origCount - 2; k >= 0; k--)
                            baseKeepSeq.Add(k);
                    }

                    // Each optional tree must resolve to a branch for this path. The check runs
                    // per curve but depends only on pathIndex.
                    if (!TreeValueReader.FindSingleBranchIndex(startTree, pathIndex, pathCount, out int startIndex) ||
                        !TreeValueReader.FindSingleBranchIndex(endTree, pathIndex, pathCount, out int endIndex) ||
                        !TreeValueReader.FindSingleBranchIndex(rolesTree, pathIndex, pathCount, out int rolesIndex))
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, StringTable.GetString31());
                        return;
                    }
                    // startActive reports whether values were found for this curve. The count must
                    // be 1 (one value for every vertex) or origCount (one per vertex, looked up by
                    // original vertex index rather than by position in baseKeepSeq). End and role
                    // values follow the same rule.
                    var startVals = TreeValueReader.ReadValuesWithFallback(startTree, startIndex, branchIndex, curveCount, out bool startActive);
                    if (hasStartValues && !startActive)
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, StringTable.GetString32());
                        return;
                    }
                    if (startActive && startVals.Count != 1 && startVals.Count != origCount)
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, StringTable.GetString27() + pathIndex + StringTable.GetString28() + branchIndex + StringTable.GetString33() + origCount + StringTable.GetString34());
                        return;
                    }
                    var endVals = TreeValueReader.ReadValuesWithFallback(endTree, endIndex, branchIndex, curveCount, out bool endActive);
                    if (endActive && endVals.Count != 1 && endVals.Count != origCount)
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, StringTable.GetString27() + pathIndex + StringTable.GetString28() + branchIndex + StringTable.GetString35() + origCount + StringTable.GetString34());
                        return;
                    }
                    var roleList = TreeValueReader.ReadValuesWithFallback(rolesTree, rolesIndex, branchIndex, curveCount, out bool roleActiveCurve);
                    if (roleActiveCurve && roleList.Count != 1 && roleList.Count != origCount)
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, StringTable.GetString27() + pathIndex + StringTable.GetString28() + branchIndex + StringTable.GetString36() + origCount + StringTable.GetString34());
                        return;
                    }

                    List<double> roleFront = null;
                    List<double> roleSide = null;
                    List<double> rolePly = null;
                    List<double> roleTip = null;
                    // A single parsed role entry is broadcast to every vertex. Otherwise the
                    // parser must yield exactly origCount entries.
                    if (roleActiveCurve)
                    {
                        a.am.ValueListParser parser = new a.am.ValueListParser();
                        if (!parser.A(roleList, out string err))
                        {
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, err);
                            return;
                        }
                        roleFront = parser.a();
                        roleSide = parser.B();
                        rolePly = parser.b();
                        roleTip = parser.C();
                        if (roleFront.Count == 1)
                        {
                            roleFront = Enumerable.Repeat(roleFront[0], origCount).ToList();
                            roleSide = Enumerable.Repeat(roleSide[0], origCount).ToList();
                            rolePly = Enumerable.Repeat(rolePly[0], origCount).ToList();
                            roleTip = Enumerable.Repeat(roleTip[0], origCount).ToList();
                        }
                        else if (roleFront.Count != origCount)
                        {
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, StringTable.GetString27() + pathIndex + StringTable.GetString28() + branchIndex + StringTable.GetString37() + roleFront.Count + StringTable.GetString38() + origCount + StringTable.GetString39());
                            return;
                        }
                    }

                    // Chooses the base whose original geometry lies nearest the curve's first
                    // vertex. Because the comparison is strict, a tie keeps the earlier base.
                    int nearestIndex = -1;
                    double minDistSq = double.MaxValue;
                    var startPoint = inCurve[0];
                    for (int k = 0; k < baseCurveList.Count; k++)
                    {
                        double dsq = baseCurveList[k].DistanceSquared(startPoint, out _, out _);
                        if (dsq < minDistSq)
                        {
                            minDistSq = dsq;
                            nearestIndex = k;
                        }
                    }
                    // Happens only when the branch holds no usable base; the curve is then
                    // dropped.
                    if (nearestIndex < 0)
                        continue;
                    // baseData is the live object. If earlier curves were spliced into it, its
                    // vertex list is longer than the original. So lists read from it are checked
                    // against the current ring size, while the pre-splice copies are checked
                    // against the original size.
                    var baseData = baseList[nearestIndex];
                    var baseRing = CurveConverter.A(baseData.a());
                    var baseRingVerts = new List<Vector3d>(baseRing.Vertices);
                    bool baseClosed = baseRing.Closed;
                    bool baseHasHRef = baseData.H() != null && baseData.H().Count == baseRingVerts.Count;
                    bool baseHasF = baseData.F() != null && baseData.F().Count == baseRingVerts.Count &&
                                    baseData.f() != null && baseData.f().Count == baseRingVerts.Count &&
                                    baseData.G() != null && baseData.G().Count == baseRingVerts.Count &&
                                    baseData.g() != null && baseData.g().Count == baseRingVerts.Count;

                    // End or role values need somewhere to go, so supplying them for a base
                    // without the matching lists is an error.
                    if (!baseHasHRef && endActive)
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, StringTable.GetString20() + pathIndex + StringTable.GetString40());
                        return;
                    }
                    if (!baseHasF && roleActiveCurve)
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, StringTable.GetString20() + pathIndex + StringTable.GetString41());
                        return;
                    }
                    // d() must still match the current ring, since every splice writes a rebuilt
                    // list back.
                    if (baseData.d() == null || baseData.d().Count != baseRingVerts.Count)
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, StringTable.GetString42());
                        return;
                    }
                    var baseH = new List<double>(baseData.d());
                    var baseHRef = baseHasHRef ? new List<double>(baseData.H()) : null;
                    // Speed, slew and flow each prefer the base's current list. If that does not
                    // match the ring, they fall back to the pre-splice copy when it matches the
                    // original vertex count. If neither fits, the list stays null and is not
                    // written back.
                    List<double> baseSpeed = null;
                    if (baseData.C() != null && baseData.C().Count == baseRingVerts.Count)
                        baseSpeed = new List<double>(baseData.C());
                    else
                    {
                        var srcSpeed = speedList[nearestIndex];
                        if (srcSpeed != null && srcSpeed.Count == baseCurveList[nearestIndex].VertexCount)
                            baseSpeed = new List<double>(srcSpeed);
                    }
                    List<double> baseSlew = null;
                    if (baseData.b() != null && baseData.b().Count == baseRingVerts.Count)
                        baseSlew = new List<double>(baseData.b());
                    else
                    {
                        var srcSlew = slewList[nearestIndex];
                        if (srcSlew != null && srcSlew.Count == baseCurveList[nearestIndex].VertexCount)
                            baseSlew = new List<double>(srcSlew);
                    }
                    // Pressure is per segment, so the expected length is one less than the vertex
                    // count, with the same fallback.
                    int baseSegCount = Math.Max(0, baseRingVerts.Count - 1);
                    List<double> baseFlow = null;
                    if (baseData.l() != null && baseData.l().Count == baseRingVerts.Count)
                        baseFlow = new List<double>(baseData.l());
                    else
                    {
                        var srcFlow = flowList[nearestIndex];
                        if (srcFlow != null && srcFlow.Count == baseCurveList[nearestIndex].VertexCount)
                            baseFlow = new List<double>(srcFlow);
                    }
                    List<double> basePress = null;
                    if (baseData.J() != null && baseData.J().Count == baseSegCount)
                        basePress = new List<double>(baseData.J());
                    else
                    {
                        var srcPress = pressList[nearestIndex];
                        int srcSegCount = Math.Max(0, baseCurveList[nearestIndex].VertexCount - 1);
                        if (srcPress != null && srcPress.Count == srcSegCount)
                            basePress = new List<double>(srcPress);
                    }
                    var baseTiltFront = baseHasF ? new List<double>(baseData.F()) : null;
                    var baseTiltSide = baseHasF ? new List<double>(baseData.f()) : null;
                    var basePly = baseHasF ? new List<double>(baseData.G()) : null;
                    var baseTip = baseHasF ? new List<double>(baseData.g()) : null;

                    // baseCrv and baseHOrig describe the base before any splice; keepSeq is the
                    // live map into the current ring.
                    var baseCrv = baseCurveList[nearestIndex];
                    var baseHOrig = hOriginalList[nearestIndex];
                    var keepSeq = keepIndex[nearestIndex];
                    // Finds the nearest segment of the original base and the signed parameter of
                    // the projection on it. PointAt with that parameter gives the connector point
                    // where the detour joins the base.
                    baseCrv.DistanceSquared(startPoint, out int baseSegIndex, out double baseDist);
                    var baseSeg = baseCrv.GetSegment(baseSegIndex);
                    var baseProj = baseSeg.PointAt(baseDist);
                    // The connectors go just before the original vertex that ends the nearest
                    // segment, at that vertex's current position from keepSeq. If that vertex is
                    // index 0, they are appended at the end; e.g. a 5-vertex base with nearest
                    // segment 4 gives insertPos 0.
                    int insertPos = (baseSegIndex + 1) % baseCrv.VertexCount;
                    int endInsertIndex = insertPos == 0 ? baseRingVerts.Count : keepSeq[insertPos];
                    int segCountNew = Math.Max(0, baseRingVerts.Count - 1);
                    // The one split segment is replaced by baseKeepSeq.Count + 3 entries: its old
                    // value on the links into and out of the connector pair, and zeros along the
                    // detour including both connector links. A closed 3-vertex curve turns one
                    // value into v,0,0,0,0,v, a growth of 5 that matches the 5 inserted vertices.
                    if (basePress != null && basePress.Count == segCountNew && segCountNew > 0)
                    {
                        int idx = endInsertIndex - 1;
                        // The segment index wraps for closed bases and is clamped for open ones,
                        // so that inserting at the very end or start still picks a real segment
                        // for the connector's value.
                        if (baseClosed)
                            idx = (idx % segCountNew + segCountNew) % segCountNew;
                        else
                            idx = Math.Max(0, Math.Min(idx, segCountNew - 1));
                        double vel = basePress[idx];
                        var newEntries = new List<double>(baseKeepSeq.Count + 3);
                        newEntries.Add(vel);
                        newEntries.AddRange(Enumerable.Repeat(0.0, baseKeepSeq.Count + 1));
                        newEntries.Add(vel);
                        // Vertices appended after the last one split no listed segment: their
                        // entries go at the end, without the one after the exit connector.
                        if (endInsertIndex == baseRingVerts.Count)
                        {
                            newEntries.RemoveAt(newEntries.Count - 1);
                            basePress.AddRange(newEntries);
                        }
                        else
                        {
                            basePress.RemoveAt(idx);
                            basePress.InsertRange(idx, newEntries);
                        }
                    }
                    // Maps the segment parameter, which runs from -Extent to +Extent, onto 0..1:
                    // Extent 5 and baseDist 2.5 give 0.75. A segment with Extent at most 1e-12
                    // uses 0, and the clamp keeps rounding inside the ends.
                    double baseT = (baseSeg.Extent > 1e-12) ? (baseDist + baseSeg.Extent) / (2.0 * baseSeg.Extent) : 0.0;
                    baseT = Math.Max(0.0, Math.Min(1.0, baseT));
                    int segIdx0 = baseSegIndex;
                    // Second endpoint of the segment: wraps to 0 on a closed base, otherwise
                    // simply the next vertex.
                    int segIdx1 = baseClosed ? ((baseSegIndex + 1) % baseHOrig.Count) : (baseSegIndex + 1);
                    // Interpolated from the original d() values rather than the current list, so
                    // the connector value does not depend on earlier splices.
                    double startH = baseHOrig[segIdx0] + baseT * (baseHOrig[segIdx1] - baseHOrig[segIdx0]);
                    double startHRef = 0.0;
                    // Reference value at the connector: interpolated from the pre-splice H() copy
                    // when it has the original size. Otherwise it is taken from the current list
                    // at the vertex just before the insertion point, clamped into the list.
                    if (baseHRef != null)
                    {
                        var srcRef = hReferenceList[nearestIndex];
                        if (srcRef != null && srcRef.Count == baseCrv.VertexCount)
                        {
                            int b0 = segIdx0;
                            int b1 = baseClosed ? ((baseSegIndex + 1) % srcRef.Count) : (baseSegIndex + 1);
                            startHRef = srcRef[b0] + baseT * (srcRef[b1] - srcRef[b0]);
                        }
                        else if (baseHRef != null && baseHRef.Count > 0)
                        {
                            int cidx = Math.Min(Math.Max(endInsertIndex - 1, 0), baseHRef.Count - 1);
                            startHRef = baseHRef[cidx];
                        }
                    }
                    double startFront = 0.0, startSide = 0.0, startPly = 0.0, startTip = 0.0;
                    // The same choice applies to the four tilt values. They are interpolated
                    // together from the pre-splice copies or taken together from the current
                    // lists.
                    if (baseHasF)
                    {
                        var srcF = tiltFrontList[nearestIndex];
                        var srcS = tiltSideList[nearestIndex];
                        var srcP = plyList[nearestIndex];
                        var srcT = tipList[nearestIndex];
                        if (srcF != null && srcF.Count == baseCrv.VertexCount &&
                            srcS != null && srcS.Count == baseCrv.VertexCount &&
                            srcP != null && srcP.Count == baseCrv.VertexCount &&
                            srcT != null && srcT.Count == baseCrv.VertexCount)
                        {
                            int b0 = segIdx0;
                            int b1 = baseClosed ? ((baseSegIndex + 1) % srcF.Count) : (baseSegIndex + 1);
                            startFront = srcF[b0] + baseT * (srcF[b1] - srcF[b0]);
                            startSide = srcS[b0] + baseT * (srcS[b1] - srcS[b0]);
                            startPly = srcP[b0] + baseT * (srcP[b1] - srcP[b0]);
                            startTip = srcT[b0] + baseT * (srcT[b1] - srcT[b0]);
                        }
                        else
                        {
                            int cidx = Math.Min(Math.Max(endInsertIndex - 1, 0), baseTiltFront.Count - 1);
                            startFront = baseTiltFront[cidx];
                            startSide = baseTiltSide[cidx];
                            startPly = basePly[cidx];
                            startTip = baseTip[cidx];
                        }
                    }

                    // Entry connector, with fixed speed 0, slew 1 and flow 0. Each carried list
                    // receives an entry so all per-vertex lists keep the ring's length.
                    baseRingVerts.Insert(endInsertIndex, baseProj);
                    baseH.Insert(endInsertIndex, startH);
                    if (baseHRef != null)
                        baseHRef.Insert(endInsertIndex, startHRef);
                    if (baseSpeed != null)
                        baseSpeed.Insert(endInsertIndex, 0.0);
                    if (baseSlew != null)
                        baseSlew.Insert(endInsertIndex, 1.0);
                    if (baseFlow != null)
                        baseFlow.Insert(endInsertIndex, 0.0);
                    if (baseHasF)
                    {
                        baseTiltFront.Insert(endInsertIndex, startFront);
                        baseTiltSide.Insert(endInsertIndex, startSide);
                        basePly.Insert(endInsertIndex, startPly);
                        baseTip.Insert(endInsertIndex, startTip);
                    }

                    // The detour vertices follow the entry connector in baseKeepSeq order, each
                    // one position after the last.
                    int rangeInsertPos = endInsertIndex + 1;
                    foreach (int vIndex in baseKeepSeq)
                    {
                        baseRingVerts.Insert(rangeInsertPos, inCurve.GetVertex(vIndex));
                        double vertexVol;
                        // The value is the area of a circle whose diameter is the start value:
                        // start 2 gives radius 1 and about 3.1416. Without start values the
                        // diameter is 1, about 0.7854. A negative start value aborts.
                        if (startActive)
                        {
                            double localH = startVals.Count == 1 ? startVals[0] : startVals[vIndex];
                            if (localH < 0.0)
                            {
                                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, StringTable.GetString27() + pathIndex + StringTable.GetString28() + branchIndex + StringTable.GetString43());
                                return;
                            }
                            double radius = 0.5 * localH;
                            vertexVol = Math.PI * radius * radius;
                        }
                        else
                        {
                            double radius = 0.5;
                            vertexVol = Math.PI * radius * radius;
                        }
                        // Halved for open curves, whose out-and-back sequence lists every vertex
                        // except the last twice; e.g. 3.1416 becomes 1.5708.
                        if (!closed)
                            vertexVol *= 0.5;
                        baseH.Insert(rangeInsertPos, vertexVol);
                        if (baseHRef != null)
                        {
                            // The end value (single or per vertex) when given, otherwise the
                            // connector's reference value.
                            double refVal = (endActive ? (endVals.Count == 1 ? endVals[0] : endVals[vIndex]) : startHRef);
                            baseHRef.Insert(rangeInsertPos, refVal);
                        }
                        if (baseSpeed != null)
                            baseSpeed.Insert(rangeInsertPos, 0.0);
                        if (baseSlew != null)
                            baseSlew.Insert(rangeInsertPos, 1.0);
                        if (baseFlow != null)
                            baseFlow.Insert(rangeInsertPos, 0.0);
                        if (baseHasF)
                        {
                            // Role values, looked up by original vertex index, replace the
                            // connector's tilt values when supplied.
                            double vFront = roleActiveCurve ? roleFront[vIndex] : startFront;
                            double vSide = roleActiveCurve ? roleSide[vIndex] : startSide;
                            double vPly = roleActiveCurve ? rolePly[vIndex] : startPly;
                            double vTip = roleActiveCurve ? roleTip[vIndex] : startTip;
                            baseTiltFront.Insert(rangeInsertPos, vFront);
                            baseTiltSide.Insert(rangeInsertPos, vSide);
                            basePly.Insert(rangeInsertPos, vPly);
                            baseTip.Insert(rangeInsertPos, vTip);
                        }
                        rangeInsertPos++;
                    }

                    // Exit connector, at the same point and with the same values as the entry
                    // connector, bringing the detour back onto the base.
                    baseRingVerts.Insert(rangeInsertPos, baseProj);
                    baseH.Insert(rangeInsertPos, startH);
                    if (baseHRef != null)
                        baseHRef.Insert(rangeInsertPos, startHRef);
                    if (baseSpeed != null)
                        baseSpeed.Insert(rangeInsertPos, 0.0);
                    if (baseSlew != null)
                        baseSlew.Insert(rangeInsertPos, 1.0);
                    if (baseFlow != null)
                        baseFlow.Insert(rangeInsertPos, 0.0);
                    if (baseHasF)
                    {
                        baseTiltFront.Insert(rangeInsertPos, startFront);
                        baseTiltSide.Insert(rangeInsertPos, startSide);
                        basePly.Insert(rangeInsertPos, startPly);
                        baseTip.Insert(rangeInsertPos, startTip);
                    }

                    // Every vertex just inserted counts: both connectors plus the sequence, e.g. 9
                    // for an open 4-vertex curve. Entries equal to endInsertIndex shift too,
                    // because the inserted block sits in front of that vertex.
                    int offset = baseKeepSeq.Count + 2;
                    for (int b = 0; b < keepSeq.Count; ++b)
                    {
                        if (keepSeq[b] >= endInsertIndex)
                            keepSeq[b] = keepSeq[b] + offset;
                    }

                    // The rebuilt geometry and lists are written back into the live base through
                    // its one-argument overloads. i and J receive null, and the optional lists are
                    // written only when they were carried through.
                    var newPoly = new PolyLine3d();
                    foreach (var v in baseRingVerts)
                        newPoly.AppendVertex(v);
                    baseData.A(newPoly);
                    baseData.C(baseH);
                    baseData.i((List<double>)null);
                    baseData.J((List<double>)null);
                    if (baseHasHRef)
                        baseData.f(baseHRef);
                    if (baseSpeed != null)
                        baseData.a(baseSpeed);
                    if (baseSlew != null)
                        baseData.A(baseSlew);
                    if (baseFlow != null)
                        baseData.j(baseFlow);
                    if (basePress != null)
                        baseData.H(basePress);
                    if (baseHasF)
                    {
                        baseData.d(baseTiltFront);
                        baseData.E(baseTiltSide);
                        baseData.e(basePly);
                        baseData.F(baseTip);
                    }
                }

                // Each base of the branch is emitted once, whether or not any curve was spliced
                // into it.
                foreach (var prof in baseList)
                {
                    var curvature = App.Native.MeshUtilities.GeometryOps.ScorePolylineCurvature(prof.a());
                    // The first element of the curvature tuple is passed to MeshUtilities.A with
                    // the constants -90, 90, 0 and 1, and the result is stored with I.
                    var colours = App.Native.MeshUtilities.A(-90.0, 90.0, 0.0, 1.0, curvature.Item1);
                    prof.i((List<double>)null);
                    prof.J((List<double>)null);
                    prof.I(colours);
                    // The output keeps the input path, so the output tree mirrors the branches
                    // that held usable bases.
                    result.Append(new a.AnnotatedCurveGoo(prof), path);
                }
            }
            // Reached only when no check failed; the whole tree is written at once.
            DA.SetDataTree(0, result);
        }
    }
}
