/*
 * Pulls plain values out of Grasshopper data trees for one branch at a time, and builds preview
 * geometry and sampled point lists over a g4 mesh. Each reader takes a GH_Structure plus a
 * requested path or branch index. It tries the exact match first, then falls back to a lone branch
 * or to a branch chosen by position, and reports through isCurrent whether a non-empty list was
 * found. On null, empty or unmatched trees the readers return an empty list instead of throwing.
 * BuildMeshPreview colours mesh faces from index groups and turns vertex groups into points or
 * polylines, while SplitGeometryToPolylines projects points and samples curves onto the mesh
 * through SampleCurveOnMesh.
 */
using a.am;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using g4;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace CurveResampling
{
    /// <summary>
    /// 转为通用struct生命变量
    /// </summary>
    internal class TreeValueReader
    {
        /// <summary>
        /// 不折叠Path,外面循环branch
        /// </summary>
        public static List<T> SelectItemsWithFallback<TGoo, T>(GH_Structure<TGoo> structure, GH_Path path, int index, int branchCount, Func<TGoo, T> func, out bool isCurrent) where TGoo : IGH_Goo
        {
            // isCurrent is set to true only together with a non-empty result, so every return of
            // an empty list leaves it false and callers can tell a real read from the fallback.
            isCurrent = false;

            // A null tree or one with no paths has nothing to read.
            if (structure == null || structure.PathCount == 0)
            {
                return new List<T>();
            }

            // The exact path is the first choice; a path that exists but holds an empty branch
            // does not end the search and falls through to the next rules.
            if (structure.PathExists(path))
            {
                var result = structure.get_DataList(path).Select(func).ToList();
                if (result.Count > 0)
                {
                    isCurrent = true;
                    return result;
                }
            }

            // A tree with a single branch is reused for every requested path, e.g. one list of
            // values applied to each branch of the caller's loop.
            if (structure.PathCount == 1)
            {
                var result = structure.Branches[0].Select(func).ToList();
                if (result.Count > 0)
                {
                    isCurrent = true;
                    return result;
                }
            }

            // When the tree has as many branches as the caller loops over, the branch at the same
            // position is used even if its path differs, e.g. paths {0;0},{0;1},{0;2}, requested
            // {5}, index 2, branchCount 3 → Branches[2]; index must lie within 0..PathCount-1.
            if (structure.PathCount == branchCount && index >= 0 && index < structure.PathCount)
            {
                var result = structure.Branches[index].Select(func).ToList();
                if (result.Count > 0)
                {
                    isCurrent = true;
                    return result;
                }
            }

            // No rule matched, or every candidate branch was empty.
            return new List<T>();
        }

        /// <summary>
        /// Typed overloads that unwrap each goo to its Value and follow the same fallback order as
        /// SelectItemsWithFallback.
        /// </summary>
        public static List<double> ReadItems(GH_Structure<GH_Number> structure, GH_Path path, int index, int branchCount, string componentDocKey, out bool isCurrent)
        {
            return SelectItemsWithFallback(structure, path, index, branchCount, (f => f.Value), out isCurrent);
        }
        public static List<int> ReadItems(GH_Structure<GH_Integer> structure, GH_Path path, int index, int branchCount, string componentDocKey, out bool isCurrent)
        {
            return SelectItemsWithFallback(structure, path, index, branchCount, (f => f.Value), out isCurrent);
        }
        public static List<string> ReadItems(GH_Structure<GH_String> structure, GH_Path path, int index, int branchCount, string componentDocKey, out bool isCurrent)
        {
            return SelectItemsWithFallback(structure, path, index, branchCount, (f => f.Value), out isCurrent);
        }
        public static List<Rhino.Geometry.Vector3d> ReadItems(GH_Structure<GH_Vector> structure, GH_Path path, int index, int branchCount, string componentDocKey, out bool isCurrent)
        {
            return SelectItemsWithFallback(structure, path, index, branchCount, (f => f.Value), out isCurrent);
        }

        /// <summary>
        /// 折叠Path到单个树枝
        /// </summary>
        public static List<double> ReadPathItems(GH_Structure<GH_Number> structure, GH_Path path, string documentId, out bool isCurrent)
        {
            // Unlike SelectItemsWithFallback there is no positional fallback: only the exact path,
            // or the sole branch of a one-branch tree, is read.
            isCurrent = false;

            if (structure == null || structure.PathCount == 0)
            {
                return new List<double>();
            }

            GH_Path usePath = path;
            if (!structure.PathExists(usePath))
            {
                // With several branches and no exact match there is no rule to pick one, so an
                // empty list comes back.
                if (structure.PathCount == 1)
                {
                    usePath = structure.Paths[0];
                }
                else
                {
                    return new List<double>();
                }
            }

            var result = structure.get_DataList(usePath).Select(f => f.Value).ToList();
            // An empty branch yields false even when the path was found, matching the other
            // readers.
            if (result.Count == 0)
            {
                isCurrent = false;
                return result;
            }
            else
            {
                isCurrent = true;
                return result;
            }
        }

        /// <summary>
        /// Same lookup as the number overload, for vectors; the string and integer overloads below
        /// repeat it unchanged.
        /// </summary>
        public static List<Rhino.Geometry.Vector3d> ReadPathItems(GH_Structure<GH_Vector> structure, GH_Path path, string documentId, out bool isCurrent)
        {
            isCurrent = false;

            if (structure == null || structure.PathCount == 0)
            {
                return new List<Rhino.Geometry.Vector3d>();
            }

            GH_Path usePath = path;
            if (!structure.PathExists(usePath))
            {
                if (structure.PathCount == 1)
                {
                    usePath = structure.Paths[0];
                }
                else
                {
                    return new List<Rhino.Geometry.Vector3d>();
                }
            }

            var result = structure.get_DataList(usePath).Select(f => f.Value).ToList();
            if (result.Count == 0)
            {
                isCurrent = false;
                return result;
            }
            else
            {
                isCurrent = true;
                return result;
            }
        }

        public static List<string> ReadPathItems(GH_Structure<GH_String> structure, GH_Path path, string documentId, out bool isCurrent)
        {
            isCurrent = false;

            if (structure == null || structure.PathCount == 0)
            {
                return new List<string>();
            }

            GH_Path usePath = path;
            if (!structure.PathExists(usePath))
            {
                if (structure.PathCount == 1)
                {
                    usePath = structure.Paths[0];
                }
                else
                {
                    return new List<string>();
                }
            }

            var result = structure.get_DataList(usePath).Select(f => f.Value).ToList();
            if (result.Count == 0)
            {
                isCurrent = false;
                return result;
            }
            else
            {
                isCurrent = true;
                return result;
            }
        }

        public static List<int> ReadPathItems(GH_Structure<GH_Integer> structure, GH_Path path, string documentId, out bool isCurrent)
        {
            isCurrent = false;

            if (structure == null || structure.PathCount == 0)
            {
                return new List<int>();
            }

            GH_Path usePath = path;
            if (!structure.PathExists(usePath))
            {
                if (structure.PathCount == 1)
                {
                    usePath = structure.Paths[0];
                }
                else
                {
                    return new List<int>();
                }
            }

            var result = structure.get_DataList(usePath).Select(f => f.Value).ToList();
            if (result.Count == 0)
            {
                isCurrent = false;
                return result;
            }
            else
            {
                isCurrent = true;
                return result;
            }
        }
        /// <summary>
        /// Collects every non-empty branch whose first path index equals firstIndex, in path order,
        /// e.g. firstIndex 1 with paths {0;0},{1;0},{1;1} → the lists from {1;0} and {1;1}.
        /// </summary>
        public static List<List<int>> ReadIntegerBranchesByIndex(GH_Structure<GH_Integer> structure, int firstIndex, out bool isCurrent)
        {
            isCurrent = false;
            var lists = new List<List<int>>();

            if (structure == null || structure.PathCount == 0)
            {
                return lists;
            }

            for (int i = 0; i < structure.PathCount; i++)
            {
                GH_Path path = structure.Paths[i];
                // Paths with no indices never match.
                if (path.Indices.Length > 0 && path.Indices[0] == firstIndex)
                {
                    List<int> items = structure.Branches[i].Select(f => f.Value).ToList();
                    if (items.Count > 0)
                    {
                        isCurrent = true;
                        lists.Add(items);
                    }
                }
            }

            // When nothing matched, all non-empty branches of the whole tree are returned instead,
            // so isCurrent is false only when every branch is empty.
            if (!isCurrent && structure.PathCount > 0)
            {
                foreach (var branch in structure.Branches)
                {
                    List<int> items = branch.Select(f => f.Value).ToList();
                    if (items.Count > 0)
                    {
                        isCurrent = true;
                        lists.Add(items);
                    }
                }
            }

            return lists;
        }


        /// <summary>
        /// 全局计数拿整个库的branch
        /// </summary>
        public static bool FindSingleBranchIndex<TGoo>(GH_Structure<TGoo> structure, int defaultIndex, int pathCount, out int currIndex) where TGoo : IGH_Goo
        {
            // currIndex starts as defaultIndex. It is replaced only when pathCount is 1 and
            // all paths share one first index. A null or empty structure still returns true.
            currIndex = defaultIndex;

            // A null or empty tree returns true with currIndex left at defaultIndex.
            if (structure == null || structure.PathCount == 0)
            {
                return true;
            }

            //可能是不重复,数量却对不上
            //这样设计因为pathCount相同时,不要求branch在数据结构中的path[X]和defaultIndex相同
            var distinctIndices = structure.Paths.Where(p => p.Indices.Length > 0).Select(p => p.Indices[0]).Distinct().ToList();

            // The first indices are checked only when pathCount is 1: paths {3;0},{3;1} →
            // currIndex 3 and true; paths {0},{1} → false with currIndex still defaultIndex. Any
            // other pathCount returns true with defaultIndex.
            if (pathCount == 1)
            {
                if (distinctIndices.Count > 1)
                {
                    return false;
                }
                else if (distinctIndices.Count == 1)
                {
                    currIndex = distinctIndices[0];
                }
            }

            return true;
        }


        /// <summary>
        /// Tries four sources in turn: the one branch whose first index is branchIndex, the path
        /// {branchIndex;index}, the path {branchIndex}, and finally the sole branch of a one-branch
        /// tree.
        /// </summary>
        public static List<double> ReadValuesWithFallback(GH_Structure<GH_Number> structure, int branchIndex, int index, int branchCount, out bool isCurrent)
        {
            isCurrent = false;

            if (structure == null || structure.PathCount == 0)
            {
                return new List<double>();
            }

            // Positions in Paths/Branches of all branches whose first path index equals
            // branchIndex.
            var matchingBranches = Enumerable.Range(0, structure.PathCount).Where(f => structure.Paths[f].Indices.Length > 0 && structure.Paths[f].Indices[0] == branchIndex).ToList();

            //got
            if (matchingBranches.Count == 1)
            {
                var gotResult = structure.Branches[matchingBranches[0]].Select(f => f.Value).ToList();
                // A unique branch whose length equals branchCount is read as one value per item of
                // the caller's loop, so only the element at index is returned, e.g. branchCount 4,
                // branch {2;0} holding four numbers, index 1 → the second number; index is used
                // unclamped here and must lie within 0..branchCount-1.
                if (branchCount > 0 && gotResult.Count == branchCount)
                {
                    isCurrent = true;
                    return new List<double> { gotResult[index] };
                }
            }


            //first current
            GH_Path path = new GH_Path(branchIndex, index);
            // A branch at {branchIndex;index} holds the values for this one item and is returned
            // whole.
            if (structure.PathExists(path))
            {
                var result = structure.get_DataList(path).Select(f => f.Value).ToList();
                if (result.Count > 0)
                {
                    isCurrent = true;
                    return result;
                }
            }

            //first next
            GH_Path path2 = new GH_Path(branchIndex);
            // The branch at {branchIndex} gives one element when its length equals branchCount,
            // otherwise the whole list.
            if (structure.PathExists(path2))
            {
                var result2 = structure.get_DataList(path2).Select(f => f.Value).ToList();
                if (result2.Count > 0)
                {
                    isCurrent = true;
                    if (branchCount > 0 && result2.Count == branchCount)
                    {
                        // Clamped into range, e.g. index 7 with 5 items and branchCount 5 → item
                        // 4; a negative index → item 0.
                        int itemIndex = Math.Max(0, Math.Min(index, result2.Count - 1));
                        return new List<double> { result2[itemIndex] };
                    }
                    else
                    {
                        return result2;
                    }
                }
            }


            //second
            if (structure.PathCount == 1)
            {
                var result3 = structure.Branches[0].Select(f => f.Value).ToList();
                if (result3.Count > 0)
                {
                    isCurrent = true;
                    if (branchCount > 0 && result3.Count == branchCount)
                    {
                        int itemIndex = Math.Max(0, Math.Min(index, result3.Count - 1));
                        return new List<double> { result3[itemIndex] };
                    }
                    else
                    {
                        return result3;
                    }
                }
            }

            return new List<double>();
        }

        /// <summary>
        /// Same four-step search for strings, except null goo entries are dropped before counting,
        /// so a branch containing a null can miss the branchCount length test and be returned
        /// whole.
        /// </summary>
        public static List<string> ReadValuesWithFallback(GH_Structure<GH_String> structure, int branchIndex, int index, int branchCount, out bool isCurrent)
        {
            isCurrent = false;

            if (structure == null || structure.PathCount == 0)
            {
                return new List<string>();
            }

            var matchingBranches = Enumerable.Range(0, structure.PathCount).Where(f => structure.Paths[f].Indices.Length > 0 && structure.Paths[f].Indices[0] == branchIndex).ToList();

            //got
            if (matchingBranches.Count == 1)
            {
                // Dropping nulls shifts positions, so index refers to the remaining non-null
                // items.
                var gotResult = structure.Branches[matchingBranches[0]].Where(f => f is not null).Select(f => f.Value).ToList();
                if (branchCount > 0 && gotResult.Count == branchCount)
                {
                    isCurrent = true;
                    return new List<string> { gotResult[index] };
                }
            }

            //first current
            GH_Path path = new GH_Path(branchIndex, index);
            if (structure.PathExists(path))
            {
                var result = structure.get_DataList(path).Where(f => f is not null).Select(f => f.Value).ToList();
                if (result.Count > 0)
                {
                    isCurrent = true;
                    return result;
                }
            }

            //first next
            GH_Path path2 = new GH_Path(branchIndex);
            if (structure.PathExists(path2))
            {
                var result2 = structure.get_DataList(path2).Where(f => f is not null).Select(f => f.Value).ToList();
                if (result2.Count > 0)
                {
                    isCurrent = true;
                    if (branchCount > 0 && result2.Count == branchCount)
                    {
                        int itemIndex = Math.Max(0, Math.Min(index, result2.Count - 1));
                        return new List<string> { result2[itemIndex] };
                    }
                    else
                    {
                        return result2;
                    }
                }
            }


            //second
            if (structure.PathCount == 1)
            {
                var result3 = structure.Branches[0].Where(f => f is not null).Select(f => f.Value).ToList();
                if (result3.Count > 0)
                {
                    isCurrent = true;
                    if (branchCount > 0 && result3.Count == branchCount)
                    {
                        int itemIndex = Math.Max(0, Math.Min(index, result3.Count - 1));
                        return new List<string> { result3[itemIndex] };
                    }
                    else
                    {
                        return result3;
                    }
                }
            }

            return new List<string>();
        }
        /// <summary>
        /// Points[i] is drawn in PointColors[i] and PolylinePoints[i] in PolylineColors[i]; Mesh
        /// stays null when there is nothing to show.
        /// </summary>
        public struct PreviewGeometry //用于创建Mesh的结构
        {
            public Mesh Mesh;
            public List<Point3d> Points;
            public List<Color> PointColors;
            public List<List<Point3d>> PolylinePoints;
            public List<Color> PolylineColors;
        }
        /// <summary>
        /// The returned lists are never null, so callers can iterate them even after an early
        /// return with no mesh.
        /// </summary>
        public static PreviewGeometry BuildMeshPreview(a.am.a solverData, Dictionary<int, Color> colors)
        {
            PreviewGeometry result = new PreviewGeometry { Mesh = null, Points = new List<Point3d>(), PointColors = new List<Color>(), PolylinePoints = new List<List<Point3d>>(), PolylineColors = new List<Color>() };
            if (solverData?.A() == null)
            {
                return result;
            }
            g4.DMesh3 gmesh = solverData.A();
            // The Mesh returned by Bb.A is used only for its face count here; the faces are later
            // coloured by index.
            Mesh rhinoMesh = Bb.A(gmesh);
            if (rhinoMesh == null || rhinoMesh.Faces.Count == 0)
            {
                return result;
            }

            // Every face starts light grey; the loops below overwrite entries in order, so a face
            // listed in more than one group ends with the colour of the last group that names it:
            // E() groups, then e() groups, then each u() group in turn. Out-of-range indices are
            // skipped.
            List<Color> faceColors = Enumerable.Repeat(Color.LightGray, rhinoMesh.Faces.Count).ToList();
            if (solverData.E() != null)
            {
                foreach (var fixedGroup in solverData.E())
                {
                    if (fixedGroup >= 0 && fixedGroup < faceColors.Count)
                    {
                        faceColors[fixedGroup] = Color.FromArgb(233, 205, 188);
                    }
                }
            }
            if (solverData.e() != null)
            {
                foreach (var fixedGroup in solverData.e())
                {
                    if (fixedGroup >= 0 && fixedGroup < faceColors.Count)
                    {
                        faceColors[fixedGroup] = Color.FromArgb(155, 155, 155);
                    }
                }
            }
            // u()[i] is paired with U()[i], which keys into colors; a missing key gives black. U()
            // must have at least as many entries as u().
            for (int i = 0; i < solverData.u().Count; i++)
            {
                var forceGroup = solverData.u()[i];
                var groupId = solverData.U()[i];
                Color color = colors.TryGetValue(groupId, out Color c) ? c : Color.Black;
                foreach (var index in forceGroup)
                {
                    if (index >= 0 && index < faceColors.Count)
                    {
                        faceColors[index] = color;
                    }
                }
            }
            // The per-face colour list, with solverData, goes to Bb.hh.a, whose result becomes the
            // preview mesh.
            result.Mesh = Bb.hh.a(solverData, faceColors);

            // Each W() entry is a list of vertex indices; its colour is looked up by U() at the
            // same position, white when the key is absent.
            for (int i = 0; i < solverData.W().Count; i++)
            {
                var motionGroup = solverData.W()[i];
                Color col = colors.TryGetValue(solverData.U()[i], out Color c) ? c : Color.White;

                var points = new List<Point3d>();
                foreach (var pointIndex in motionGroup)
                {
                    // Out-of-range vertex indices are dropped, so a group can yield fewer points
                    // than it has indices.
                    if (pointIndex >= 0 && pointIndex < gmesh.VertexCount)
                    {
                        var gpoint = gmesh.GetVertex(pointIndex);
                        points.Add(new Point3d(gpoint.x, gpoint.y, gpoint.z));
                    }
                }

                // One valid vertex becomes a coloured point, two or more become a polyline, and
                // none adds nothing.
                if (points.Count == 1)
                {
                    result.Points.Add(points[0]);
                    result.PointColors.Add(col);
                }
                else if (points.Count > 1)
                {
                    // The first and last listed indices are tested for a shared mesh edge;
                    // FindEdge gives -1 when they are not joined.
                    int startIndex = motionGroup[0];
                    int endIndex = motionGroup[motionGroup.Count - 1];
                    int edgeIndex = gmesh.FindEdge(startIndex, endIndex);

                    // When they share a boundary edge, the first point is appended again to close
                    // the polyline, e.g. a vertex chain running around a hole in the mesh.
                    if (edgeIndex != -1 && gmesh.IsBoundaryEdge(edgeIndex))
                    {
                        if (points.Count > 1 && points[0] != points[points.Count - 1])
                        {
                            points.Add(points[0]);
                        }
                    }

                    result.PolylinePoints.Add(points);
                    result.PolylineColors.Add(col);
                }
            }
            return result;
        }

        /// <summary>
        /// Each fixed or force input gives one list: a GH_Point becomes its single closest mesh
        /// point, a GH_Curve goes through SampleCurveOnMesh, and any other type is skipped, so an
        /// output can be shorter than its input. Every curve in fixedCurves and forceCurves is
        /// sampled.
        /// </summary>
        public static void SplitGeometryToPolylines(
            List<object> fixedInputs
            , List<object> forceInputs
            , List<Curve> fixedCurves
            , List<Curve> forceCurves
            , g4.DMesh3 gmesh
            , double tolerance
            , out List<List<g4.Vector3d>> fixedMeshLines
            , out List<List<g4.Vector3d>> forceMeshLines
            , out List<List<g4.Vector3d>> fixedCurveDivisions
            , out List<List<g4.Vector3d>> forceCurveDivisions)
        {
            // The Mesh returned by Bb.A serves the closest-point queries for the point inputs.
            Mesh mesh = Bb.A(gmesh);

            fixedMeshLines = new List<List<g4.Vector3d>>();
            forceMeshLines = new List<List<g4.Vector3d>>();
            fixedCurveDivisions = new List<List<g4.Vector3d>>();
            forceCurveDivisions = new List<List<g4.Vector3d>>();

            foreach (var input in fixedInputs)
            {
                if (input is GH_Point pointInput)
                {
                    Point3d pt = pointInput.Value;
                    Point3d closestPt = mesh.ClosestPoint(pt);
                    fixedMeshLines.Add(new List<g4.Vector3d> { new g4.Vector3d(closestPt.X, closestPt.Y, closestPt.Z) });
                }
                else if (input is GH_Curve curveInput)
                {
                    var divisions = SampleCurveOnMesh(curveInput.Value, gmesh);
                    fixedMeshLines.Add(divisions);
                }
            }

            foreach (var input in forceInputs)
            {
                if (input is GH_Point pointInput)
                {
                    Point3d pt = pointInput.Value;
                    Point3d closestPt = mesh.ClosestPoint(pt);
                    forceMeshLines.Add(new List<g4.Vector3d> { new g4.Vector3d(closestPt.X, closestPt.Y, closestPt.Z) });
                }
                else if (input is GH_Curve curveInput)
                {
                    var divisions = SampleCurveOnMesh(curveInput.Value, gmesh);
                    forceMeshLines.Add(divisions);
                }
            }

            foreach (var curve in fixedCurves)
            {
                var divisions = SampleCurveOnMesh(curve, gmesh);
                fixedCurveDivisions.Add(divisions);
            }


            foreach (var curve in forceCurves)
            {
                var divisions = SampleCurveOnMesh(curve, gmesh);
                forceCurveDivisions.Add(divisions);
            }
        }

        /// <summary>
        /// Returns a curve's points on or near the mesh, either its own polyline vertices or a
        /// resampled set.
        /// </summary>
        public static List<g4.Vector3d> SampleCurveOnMesh(Curve curve, g4.DMesh3 gmesh)
        {
            Mesh mesh = Bb.A(gmesh);
            // Falls back to 1e-6 when no Rhino document is active.
            double tolerance = Rhino.RhinoDoc.ActiveDoc?.ModelAbsoluteTolerance ?? 0.000001;

            // A polyline whose every vertex lies within tolerance of the mesh is returned vertex
            // for vertex, with no resampling.
            if (curve.TryGetPolyline(out Polyline polyline))
            {
                bool onMesh = true;
                foreach (Point3d pt in polyline)
                {
                    Point3d closestPt = mesh.ClosestPoint(pt);
                    if (closestPt.DistanceTo(pt) > tolerance)
                    {
                        onMesh = false;
                        break;
                    }
                }
                if (onMesh)
                {
                    List<g4.Vector3d> vertices = new List<g4.Vector3d>();
                    foreach (Point3d pt in polyline)
                    {
                        vertices.Add(new g4.Vector3d(pt.X, pt.Y, pt.Z));
                    }
                    return vertices;
                }
            }

            // Otherwise the curve is divided into 1.5 segments per unit of length, with at least
            // 10, e.g. length 20 → 30 segments, length 4 → 10; with ends included an open curve
            // gives count+1 points.
            var divisionEstimate = curve.GetLength() * 1.5;
            var divisionCount = Math.Max(10, (int)divisionEstimate);
            curve.DivideByCount(divisionCount, true, out Point3d[] divisionPoints);

            var points = new List<Point3d>();
            foreach (var point in divisionPoints)
            {
                // Each division point is moved to its closest point on the mesh.
                var closestPoint = mesh.ClosestPoint(point);
                points.Add(closestPoint);
            }

            // The projected points go to Bb.a, and the curve it returns is divided again by the
            // same rule using its own length, so the spacing follows the projected path rather
            // than the input curve.
            var newCurve = Bb.a(points);
            var newDivisionEstimate = newCurve.GetLength() * 1.5;
            var newDivisionCount = Math.Max(10, (int)newDivisionEstimate);
            newCurve.DivideByCount(newDivisionCount, true, out Point3d[] newDivisionPoints);

            var result = new List<g4.Vector3d>();
            foreach (var point in newDivisionPoints)
            {
                result.Add(new g4.Vector3d(point.X, point.Y, point.Z));
            }

            return result;
        }
    }
}
