/*
 * Builds stacked offset layers from 2D polygon paths with Clipper2, simplifies 3D polylines by
 * recursive farthest-point (Douglas–Peucker) reduction, rescales vector lists, turns angle or
 * weight lists into a heat map plus a 0–10 smoothness score, and splits a mesh into two parts.
 * Every scoring method ends in the same falloff, 10·(1 − x + sin(−πx)/π) with x = penalty /
 * threshold, which gives 10 at zero penalty and reaches 0 with zero slope at x = 1; above the
 * threshold the score is 0. SplitClosedMesh drives splitting: TrySplit tries connected components,
 * then closed loops of edges at several angles, then triangles facing a probe point outside the
 * solid. Each strategy hands its candidate pieces to SelectParts, which keeps the two largest only
 * when they are comparable in size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Text;
using Clipper2Lib;
using g4;

namespace App.Native;

public partial class MeshUtilities
{
    public partial class GeometryOps
    {
        /// <summary>
        /// Layers come out ordered from the outermost offset inward: with m Both or EM, offsets r·n
        /// down to r·1; then the input; with m Both or Em, offsets −r·1 down to −r·n. Example: r =
        /// 2, n = 3, m Both gives offsets 6, 4, 2, 0, −2, −4, −6, seven entries. With n ≤ 0 only
        /// the input is returned. The middle entry is the caller's own Paths64 reference.
        /// </summary>
        public static List<Clipper2Lib.Paths64> BuildInflatedLayers(Clipper2Lib.Paths64 path, double r, int n, Geometry.ProcessMode m)
        {
            List<Clipper2Lib.Paths64> paths64 = new List<Clipper2Lib.Paths64>();

            if (m == Geometry.ProcessMode.Both || m == Geometry.ProcessMode.EM)
            {
                // Расширенные буферы
                for (int i = n; i > 0; i--)
                {
                    // Round joins with EndType.Polygon treat each path as a closed polygon. Each
                    // pass offsets the original path by the full distance r·i, not the previous
                    // layer's result.
                    Clipper2Lib.Paths64 buffer = Clipper2Lib.Clipper.InflatePaths(path, r * i, Clipper2Lib.JoinType.Round, Clipper2Lib.EndType.Polygon);
                    // Drops vertices lying closer than 0.25 integer units to the line through
                    // their neighbours, treating paths as closed; this thins the dense arcs that
                    // round joins produce.
                    buffer = Clipper2Lib.Clipper.SimplifyPaths(buffer, 0.25, true);

                    foreach (var b in buffer)
                    {
                        // When the first input path repeats its first point at its end, any output
                        // path lacking that repeat gets its first point appended, so every layer
                        // follows the input's closure convention. The test indexes b[0] and
                        // path[0], so both must be non-empty.
                        if (b[0] != b[b.Count - 1] && path[0][0] == path[0][path[0].Count - 1])
                        {
                            Clipper2Lib.Point64 pt = b[0];
                            b.Add(pt);
                        }
                    }

                    paths64.Add(buffer);
                }
            }

            paths64.Add(path);  // Исходный контур

            if (m == Geometry.ProcessMode.Both || m == Geometry.ProcessMode.Em)
            {
                // Отрицательные буферы
                for (int i = 1; i <= n; i++)
                {
                    // A negative delta shrinks the polygon. Once r·i exceeds the shape's inner
                    // half-width, Clipper returns an empty Paths64, which is still appended, so
                    // the inward group always has n entries.
                    Clipper2Lib.Paths64 buffer = Clipper2Lib.Clipper.InflatePaths(path, -r * i, Clipper2Lib.JoinType.Round, Clipper2Lib.EndType.Polygon);
                    buffer = Clipper2Lib.Clipper.SimplifyPaths(buffer, 0.25, true);

                    foreach (var b in buffer)
                    {
                        if (b[0] != b[b.Count - 1] && path[0][0] == path[0][path[0].Count - 1])
                        {
                            Clipper2Lib.Point64 pt = b[0];
                            b.Add(pt);
                        }
                    }

                    paths64.Add(buffer);
                }
            }

            return paths64;
        }


        /// <summary>
        /// Same layering as BuildInflatedLayers for floating-point paths. The trailing 2, 2 are
        /// Clipper's miter limit and decimal precision, and simplification uses a 0.05 tolerance
        /// instead of 0.25.
        /// </summary>
        public static List<Clipper2Lib.PathsD> BuildInflatedLayersD(Clipper2Lib.PathsD path, double r, int n, Geometry.ProcessMode m)
        {
            List<Clipper2Lib.PathsD> pathsD = new List<Clipper2Lib.PathsD>();

            if (m == Geometry.ProcessMode.Both || m == Geometry.ProcessMode.EM)
            {
                // Расширенные буферы
                for (int i = n; i > 0; i--)
                {
                    Clipper2Lib.PathsD buffer = Clipper2Lib.Clipper.InflatePaths(path, r * i, Clipper2Lib.JoinType.Round, Clipper2Lib.EndType.Polygon, 2, 2);
                    buffer = Clipper2Lib.Clipper.SimplifyPaths(buffer, 0.05, true);

                    foreach (var b in buffer)
                    {
                        // Uses the same closure rule as the integer version. PointD values are
                        // compared exactly, so an input whose ends differ by any amount counts as
                        // open.
                        if (b[0] != b[b.Count - 1] && path[0][0] == path[0][path[0].Count - 1])
                        {
                            Clipper2Lib.PointD pt = b[0];
                            b.Add(pt);
                        }
                    }

                    pathsD.Add(buffer);
                }
            }

            pathsD.Add(path);  // Исходный контур

            if (m == Geometry.ProcessMode.Both || m == Geometry.ProcessMode.Em)
            {
                // Отрицательные буферы
                for (int i = 1; i <= n; i++)
                {
                    Clipper2Lib.PathsD buffer = Clipper2Lib.Clipper.InflatePaths(path, -r * i, Clipper2Lib.JoinType.Round, Clipper2Lib.EndType.Polygon, 2, 2);
                    buffer = Clipper2Lib.Clipper.SimplifyPaths(buffer, 0.05, true);

                    foreach (var b in buffer)
                    {
                        if (b[0] != b[b.Count - 1] && path[0][0] == path[0][path[0].Count - 1])
                        {
                            Clipper2Lib.PointD pt = b[0];
                            b.Add(pt);
                        }
                    }

                    pathsD.Add(buffer);
                }
            }

            return pathsD;
        }


        /// <summary>
        /// Rejects a null or empty list with an ArgumentException whose message comes from
        /// StringTable. Reading listPolyLines[0][0] also requires the first polyline to have at
        /// least one vertex.
        /// </summary>
        public static List<PolyLine3d> FilterPolylines(List<PolyLine3d> listPolyLines, double buffer = 0, double digit = 2, double method = 10)
        {
            if (listPolyLines == null || listPolyLines.Count == 0)
            {
                throw new ArgumentException(StringTable.GetString321());
            }

            List<PolyLine3d> polyLines = new List<PolyLine3d>();

            var plane = listPolyLines[0][0];

            return polyLines;
        }


        /// <summary>
        /// Applies the same argument checks as FilterPolylines, and additionally requires a
        /// non-null mesh.
        /// </summary>
        public static List<PolyLine3d> ExtractMeshPolylines(DMesh3 mesh, List<double> heatMap, List<PolyLine3d> listPolyLines, double buffer = 0, double digit = 2, double method = 10)
        {
            if (mesh == null || listPolyLines == null || listPolyLines.Count == 0)
            {
                throw new ArgumentException(StringTable.GetString322());
            }

            List<PolyLine3d> polyLines = new List<PolyLine3d>();

            var plane = listPolyLines[0][0];

            return polyLines;
        }

        /// <summary>
        /// Returns the simplified polyline together with the kept vertex positions, and sets
        /// isStraight when only the two end vertices survive.
        /// </summary>
        public static Tuple<PolyLine3d, List<int>> SimplifyPolyline(PolyLine3d polyLine, double threshold, out bool isStraight)
        {
            isStraight = false;
            // Null input, fewer than two vertices or a negative threshold returns the input
            // unchanged, with an empty index list and isStraight false.
            if (polyLine == null || polyLine.VertexCount < 2 || threshold < 0)
                return Tuple.Create(polyLine, new List<int>());

            List<Vector3d> vertices = polyLine.Vertices.ToList();
            HashSet<int> indic = new HashSet<int>();
            // Seeding the recursion with the full span guarantees that both end vertices are
            // always kept.
            SimplifySection(vertices, 0, vertices.Count - 1, threshold, ref indic);
            var indexes = indic.OrderBy(x => x).ToList();
            // Example: vertices (0,0,0), (1,0.1,0), (2,0,0). With threshold 0.2 the middle point's
            // 0.1 offset is within tolerance, so indexes are [0, 2] and the line counts as
            // straight. With threshold 0.05 it gives [0, 1, 2].
            if (indexes.Count == 2 && indexes[0] == 0 && indexes[1] == vertices.Count - 1)
            {
                isStraight = true;

                // In the straight case the index list is 0..VertexCount−1 of the polyline built by
                // PolylineTools.a, not positions in the input.
                var newLine = PolylineTools.a(polyLine, 1);
                return Tuple.Create(newLine, Enumerable.Range(0, newLine.VertexCount).ToList());
            }
            // Otherwise indexes are ascending positions in the input, and the result is built from
            // exactly those vertices in that order.
            var points = indexes.Select(i => vertices[i]).ToList();

            return Tuple.Create(PolylineTools.A(points), indexes);
        }


        public static List<Tuple<PolyLine3d, List<int>>> SimplifyPolylines(List<PolyLine3d> polyLines, double threshold)
        {
            if (polyLines == null || polyLines.Count == 0 || threshold < 0)
                return new List<Tuple<PolyLine3d, List<int>>>();

            var indexPolyList = new List<Tuple<PolyLine3d, List<int>>>();

            foreach (var polyLine in polyLines)
            {
                // isStraight is discarded. Results stay in input order, and a null entry yields
                // (null, empty list).
                indexPolyList.Add(SimplifyPolyline(polyLine, threshold, out _));
            }

            return indexPolyList;
        }


        /// <summary>
        /// Marks start and end as kept, finds the interior point farthest from the start–end
        /// segment and, if that point is beyond threshold, keeps it and recurses on both halves.
        /// Recursion depth can reach the vertex count on zig-zag input.
        /// </summary>
        private static void SimplifySection(List<Vector3d> points, int start, int end, double threshold, ref HashSet<int> indexes)
        {
            indexes.Add(start);
            indexes.Add(end);

            double maxDist = 0;
            int index = -1;

            for (int i = start + 1; i < end; i++)
            {
                double dist = DistanceFromSegment(points[start], points[end], points[i]);
                // The strict comparison keeps the first point on ties.
                if (dist > maxDist)
                {
                    maxDist = dist;
                    index = i;
                }
            }

            // index stays −1 when the span has no interior points (end = start + 1) or when every
            // interior distance is 0, which ends the recursion.
            if (maxDist > threshold && index != -1)
            {
                indexes.Add(index);
                SimplifySection(points, start, index, threshold, ref indexes);
                SimplifySection(points, index, end, threshold, ref indexes);
            }
        }


        private static double DistanceFromSegment(Vector3d start, Vector3d end, Vector3d point)
        {
            // Compares the point with its clamped projection onto the segment, not onto the
            // infinite line.
            Vector3d newPoint = ClosestPointOnSegment(start, end, point);

            return VectorMath.A(point, newPoint);
        }


        /// <summary>
        /// Projects point onto the line through start and end, then clamps the parameter to the
        /// segment. Example: start (0,0,0), end (2,0,0), point (3,1,0) gives t = 6/4 = 1.5, which
        /// clamps to 1 and returns (2,0,0).
        /// </summary>
        public static Vector3d ClosestPointOnSegment(Vector3d start, Vector3d end, Vector3d point)
        {
            Vector3d segment = end - start;
            double lengthSquared = segment.LengthSquared;

            // A zero-length segment has no direction, so the start point is the only candidate.
            if (lengthSquared == 0)
            {
                return start;
            }

            double t = Vector3d.Dot(point - start, segment) / lengthSquared;
            t = Math.Max(0, Math.Min(1, t));
            return start + t * segment;
        }


        /// <summary>
        /// Rescales each vector so its length becomes Ew / heat factor for its vertex. The heat map
        /// must have one entry per mesh vertex.
        /// </summary>
        public static List<Vector3d> ScaleVectorsByWeight(DMesh3 mesh, List<Vector3d> allVertexNormalsFiltered, List<double> allCurvTensorHeatMap, double maxHeatFactor = 1)
        {
            List<Vector3d> allVertexNormalsCurvatured = new List<Vector3d>();

            foreach (Vector3d normal in allVertexNormalsFiltered) { normal.Normalize(); }

            // When the heat map does not match the vertex count, or all its values are equal, the
            // input vectors are copied into a new list unchanged.
            if (mesh.VertexCount != allCurvTensorHeatMap.Count || allCurvTensorHeatMap.Distinct().Count() == 1)
            {
                foreach (Vector3d normal in allVertexNormalsFiltered)
                {
                    allVertexNormalsCurvatured.Add(normal);
                }
                return allVertexNormalsCurvatured;
            }

            MeshUtilities.A(mesh);

            // The per-vertex heat factors and the WeightSample list derived from them are indexed
            // in step with allVertexNormalsFiltered, so all three lists must have at least as many
            // entries as the vectors.
            List<double> allUnifHeatFactorList = MeshUtilities.A(mesh, allCurvTensorHeatMap);
            List<Geometry.WeightSample> allMinMax = MeshUtilities.B(allUnifHeatFactorList);


            for (int i = 0; i < allVertexNormalsFiltered.Count; i++)
            {
                double extCoef = (allMinMax[i].Ew / allUnifHeatFactorList[i]);
                // Dividing by the current length first makes the result's length exactly extCoef.
                // Example: Ew = 2 and heat factor 4 give length 0.5. A zero-length vector or a
                // zero heat factor gives non-finite components.
                Vector3d extZNorm = allVertexNormalsFiltered[i] * (extCoef / allVertexNormalsFiltered[i].Length);

                allVertexNormalsCurvatured.Add(extZNorm);
            }

            return allVertexNormalsCurvatured;
        }


        /// <summary>
        /// Multiplies every vector by 1 / (mean squared length). Example: lengths 1 and 3 have
        /// squared lengths 1 and 9, mean 5, scale 0.2, so the lengths become 0.2 and 0.6. An empty
        /// input returns a new empty list.
        /// </summary>
        public static List<Vector3d> NormalizeByAverage(List<Vector3d> normals)
        {
            if (normals.Count == 0)
            {
                return new List<Vector3d>();
            }

            List<double> lengths = normals.Select(n => n.LengthSquared).ToList();

            double scale = 1 / lengths.Average();

            return normals.Select(n => n * scale).ToList();
        }


        /// <summary>
        /// Scores a polyline by the slope of its segments. Each heat-map entry is one segment's
        /// elevation angle, and smoothness falls from 10 toward 0 as the penalty count approaches
        /// 0.0003 × vertex count.
        /// </summary>
        public static (List<double> heatMap, double smoothness) ScorePolylineCurvature(PolyLine3d polyLine)
        {
            double zMin = -45;
            double zMax = 80;
            double deltaZMin = -0.38;
            double deltaZMax = 0.38;
            List<double> heatMap = new List<double>();

            foreach (Segment3d segment in polyLine.SegmentItr())
            {
                var segmentAsVector = segment.P1 - segment.P0;
                segmentAsVector.Normalize();

                // Computes the angle in degrees between the segment direction and +Z.
                double angle = Vector3d.AngleD(segmentAsVector, Vector3d.AxisZ);
                // 90 − angle turns it into elevation above the XY plane: 0 for horizontal, 90
                // straight up, −90 straight down.
                var extAngle = 90 - angle;
                heatMap.Add(extAngle);
            }
            MeshUtilities.A(zMin, zMax, 0, 1, heatMap);
            double badPointCounter = MeshUtilities.c(MeshUtilities.A(zMin, zMax, deltaZMin, deltaZMax, heatMap)).Sum();
            double allCount = 0;
            double tresholdValue = 0.0003;
            // The threshold scales with size. Example: 10,000 vertices gives 3.
            tresholdValue *= polyLine.VertexCount;

            // Example: penalty 1.5 against threshold 3 is x = 0.5, giving 10·(0.5 − 1/π) ≈ 1.82. x
            // = 0 gives 10 and x = 1 gives 0.
            if (badPointCounter > tresholdValue) allCount = 0;

            else allCount = 10 * (1 - badPointCounter / tresholdValue + Math.Sin(-Math.PI * badPointCounter / tresholdValue) / Math.PI);


            return (heatMap, smoothness: allCount);
        }

        /// <summary>
        /// Same scoring as ScorePolylineCurvature, but the heat map comes from mesh normals
        /// weighted by the supplied curvature list, and the threshold scales with triangle count.
        /// </summary>
        public static (List<double> heatMap, double smoothness) ScoreMeshCurvature(DMesh3 msh, List<double> curvTensorHeatMapUniformedToNormals)
        {
            double zMin = -45;
            double zMax = 80;
            double deltaZMin = -0.38;
            double deltaZMax = 0.38;

            var (heatMappedNormals, report) = MeshNormals.A(msh, curvTensorHeatMapUniformedToNormals, true);
            // Takes the second element of the pair from a; ScoreMeshVertices takes the first.
            var heatMap = a(msh, heatMappedNormals).Item2;

            MeshUtilities.A(zMin, zMax, 0, 1, heatMap);
            double badPointCounter = MeshUtilities.c(MeshUtilities.A(zMin, zMax, deltaZMin, deltaZMax, heatMap)).Sum();

            double allCount = 0;

            double tresholdValue = 0.0003;
            tresholdValue *= msh.TriangleCount;

            if (badPointCounter > tresholdValue) allCount = 0;

            else allCount = 10 * (1 - badPointCounter / tresholdValue + Math.Sin(-Math.PI * badPointCounter / tresholdValue) / Math.PI);


            return (heatMap, smoothness: allCount);
        }


        /// <summary>
        /// Scores already filtered vertex normals directly, with no curvature weighting, using the
        /// first element returned by a and the triangle-count threshold.
        /// </summary>
        public static (List<double> heatMap, double smoothness) ScoreMeshVertices(DMesh3 msh, List<Vector3d> baseFilteredNormals)
        {
            double zMin = -45;
            double zMax = 80;
            double deltaZMin = -0.38;
            double deltaZMax = 0.38;


            var heatMap = a(msh, baseFilteredNormals).Item1;

            MeshUtilities.A(zMin, zMax, 0, 1, heatMap);
            double badPointCounter = MeshUtilities.c(MeshUtilities.A(zMin, zMax, deltaZMin, deltaZMax, heatMap)).Sum();

            double allCount = 0;

            double tresholdValue = 0.0003;
            tresholdValue *= msh.TriangleCount;

            if (badPointCounter > tresholdValue) allCount = 0;

            else allCount = 10 * (1 - badPointCounter / tresholdValue + Math.Sin(-Math.PI * badPointCounter / tresholdValue) / Math.PI);


            return (heatMap, smoothness: allCount);
        }


        /// <summary>
        /// Maps each minMax value into the [EW, EX] span of its WeightSample and penalises values
        /// by their position in that span. The heat map holds the normalised position, and
        /// smoothness uses a threshold of 0.002 per element.
        /// </summary>
        public static (List<double> heatMap, double smoothness) ScoreVertexWeights(List<double> minMax, List<double> coef)
        {
            double tresholdValue = 0.0020;
            double counter = 0;

            double min = -0.38;
            double max = 0.38;

            double extMinMax;
            double penaltySum = 0;
            List<double> heatMap = new List<double>();

            // When every coefficient is equal, the caller's coef list is cleared and refilled with
            // minMax.Count copies, so the caller sees the list change length.
            if (coef.Distinct().Count() == 1)
            {
                double one = coef[0];
                coef.Clear();
                for (int i = 0; i < minMax.Count; i++)
                {
                    coef.Add(one);
                }
            }

            var baseNormalsFilteredMinMax = MeshUtilities.B(coef);


            for (int i = 0; i < minMax.Count; i++)
            {
                // Linear map that sends EW to −0.38 and EX to 0.38; values outside [EW, EX] land
                // outside that range.
                extMinMax = min + ((max - min) / (baseNormalsFilteredMinMax[i].EX - baseNormalsFilteredMinMax[i].EW)) * (minMax[i] - baseNormalsFilteredMinMax[i].EW);

                // exp(−1/v²) is about 0 near the middle of the span and rises toward its ends.
                // Example: v = 0.38 gives exp(−6.93) ≈ 0.00098, v = 0.19 gives about 1e-12, and v
                // = 1 gives 0.37.
                extMinMax = Math.Exp(-1 / Math.Pow(extMinMax, 2));
                penaltySum += extMinMax;

                // Position within the span: 0 at EW, 1 at EX.
                double normedMinMax = (minMax[i] - baseNormalsFilteredMinMax[i].EW) / (baseNormalsFilteredMinMax[i].EX - baseNormalsFilteredMinMax[i].EW);
                heatMap.Add(normedMinMax);
            }

            // Example: with 1,000 values the threshold is 2. If every value sits at EX, the
            // penalty is about 0.98, x ≈ 0.49, and the score is about 1.92.
            tresholdValue *= minMax.Count;

            if (penaltySum > tresholdValue) counter = 0;

            else counter = 10 * (1 - penaltySum / tresholdValue + Math.Sin(-Math.PI * penaltySum / tresholdValue) / Math.PI);

            return (heatMap, smoothness: counter);

        }


        /// <summary>
        /// Same as ScoreVertexWeights with one coefficient repeated for every element; a new list
        /// is built, so nothing of the caller's is modified.
        /// </summary>
        public static (List<double> heatMap, double smoothness) ScoreUniformWeights(List<double> minMax, double coef)
        {
            double tresholdValue = 0.0020;
            double counter = 0;

            double min = -0.38;
            double max = 0.38;

            double extMinMax;
            double penaltySum = 0;
            List<double> heatMap = new List<double>();
            List<double> coefAsList = new List<double>();

            for (int i = 0; i < minMax.Count; i++)
            {
                coefAsList.Add(coef);
            }


            var baseNormalsFilteredMinMax = MeshUtilities.B(coefAsList);


            for (int i = 0; i < minMax.Count; i++)
            {
                extMinMax = min + ((max - min) / (baseNormalsFilteredMinMax[i].EX - baseNormalsFilteredMinMax[i].EW)) * (minMax[i] - baseNormalsFilteredMinMax[i].EW);

                extMinMax = Math.Exp(-1 / Math.Pow(extMinMax, 2));
                penaltySum += extMinMax;

                double normedMinMax = (minMax[i] - baseNormalsFilteredMinMax[i].EW) / (baseNormalsFilteredMinMax[i].EX - baseNormalsFilteredMinMax[i].EW);
                heatMap.Add(normedMinMax);
            }

            tresholdValue *= minMax.Count;

            if (penaltySum > tresholdValue) counter = 0;

            else counter = 10 * (1 - penaltySum / tresholdValue + Math.Sin(-Math.PI * penaltySum / tresholdValue) / Math.PI);

            return (heatMap, smoothness: counter);
        }


        /// <summary>
        /// Returns the prepared mesh with an empty list when the mesh cannot be split; otherwise
        /// refines the two parts when requested and returns what A builds from them.
        /// </summary>
        public static (DMesh3, List<double>) SplitClosedMesh(DMesh3 mesh, bool refine = false)
        {
            DMesh3 prepared = A(mesh);
            // The refinement pass count is computed before splitting: half of PolylineTools.A's
            // value with integer division (7 gives 3) for a closed mesh, or 1 for an open one.
            int iterations = prepared.IsClosed() ? PolylineTools.A(prepared) / 2 : 1;

            MeshConnectedComponents components = new MeshConnectedComponents(prepared);
            components.FindConnectedT();

            // A single open piece is returned as is. A single closed piece goes on to the
            // sharp-edge and facing strategies.
            if (components.Components.Count == 1 && !prepared.IsClosed())
            {
                return (prepared, new List<double>());
            }

            // On failure the out values are ignored, because SelectParts can assign them and still
            // return false.
            if (!TrySplit(prepared, components, out DMesh3 first, out DMesh3 second))
            {
                return (prepared, new List<double>());
            }

            if (refine)
            {
                A(first, iterations);
                A(second, iterations);
            }

            // Through SelectParts, first is the second-largest part and second the largest.
            return A(first, second);
        }


        private static bool TrySplit(DMesh3 mesh, MeshConnectedComponents components, out DMesh3 first, out DMesh3 second)
        {
            first = null;
            second = null;

            // Any mesh with several triangle-connected components is split by components alone;
            // the other strategies run only for a single component.
            if (components.Components.Count > 1)
            {
                return TrySplitByComponents(mesh, out first, out second);
            }

            if (TrySplitBySharpEdges(mesh, out first, out second))
            {
                return true;
            }

            return TrySplitByFacing(mesh, out first, out second);
        }


        private static bool TrySplitByComponents(DMesh3 mesh, out DMesh3 first, out DMesh3 second)
        {
            // Recomputes the components from mesh itself, so it re-checks the count instead of
            // relying on the caller's result.
            MeshConnectedComponents components = new MeshConnectedComponents(mesh);
            components.FindConnectedT();

            if (components.Components.Count < 2)
            {
                first = null;
                second = null;
                return false;
            }

            List<DMesh3> parts = new List<DMesh3>(components.Components.Count);
            foreach (MeshConnectedComponents.Component component in components.Components)
            {
                parts.Add(new DSubmesh3(mesh, component.Indices).SubMesh);
            }

            return SelectParts(parts, out first, out second);
        }


        /// <summary>
        /// Requires at least two parts. Measures each with PolylineTools.a, sorts descending, and
        /// accepts the two largest only if the second measures at least a quarter of the first.
        /// </summary>
        private static bool SelectParts(List<DMesh3> parts, out DMesh3 first, out DMesh3 second)
        {
            first = null;
            second = null;

            if (parts == null || parts.Count < 2)
            {
                return false;
            }

            List<(DMesh3, double)> measured = new List<(DMesh3, double)>(parts.Count);
            foreach (DMesh3 part in parts)
            {
                measured.Add((part, PolylineTools.a(part)));
            }

            measured.Sort((p, q) => q.Item2.CompareTo(p.Item2));

            // The floor of 1e-06 keeps the tolerance positive when the largest measure is 0.
            double tolerance = Math.Max(measured[0].Item2 * gX, 1e-06);
            List<(DMesh3, double)> large = measured.Where(p => p.Item2 >= tolerance).ToList();

            if (large.Count < 2)
            {
                // When fewer than two parts pass the tolerance, the top two are used anyway, but
                // only if the second-largest has at least 50 vertices.
                if (measured.Count < 2 || measured[1].Item1.VertexCount < 50)
                {
                    return false;
                }

                large = measured.Take(2).ToList();
            }

            // Example: measures 100 and 30 pass; 100 and 20 are rejected.
            if (large[1].Item2 < large[0].Item2 * 0.25)
            {
                return false;
            }

            // The out values are assigned before the final check, so a false result from the last
            // line still leaves both non-null.
            second = large[0].Item1;
            first = large[1].Item1;

            return first.VertexCount > 0 && second.TriangleCount > 0;
        }


        /// <summary>
        /// Tries angle arguments in the order 60, 45, 75, 30, and returns at the first one whose
        /// closed edge loops cut the mesh into an accepted pair. On false, first and second may
        /// still hold meshes from a rejected attempt.
        /// </summary>
        private static bool TrySplitBySharpEdges(DMesh3 mesh, out DMesh3 first, out DMesh3 second)
        {
            first = null;
            second = null;

            foreach (double angle in new double[] { 60, 45, 75, 30 })
            {
                List<int> sharpEdges = A(mesh, angle).Item2;
                List<List<int>> loops = FindEdgeLoops(mesh, sharpEdges).Where(loop => loop.Count >= 3).ToList();

                if (loops.Count != 0)
                {
                    List<int> loopEdges = loops.SelectMany(loop => loop).Distinct().ToList();

                    // The deduplicated edges of all loops are passed together to MeshSubset.A, and
                    // the resulting meshes go to SelectParts.
                    if (loopEdges.Count != 0 && SelectParts(MeshSubset.A(mesh, loopEdges), out first, out second))
                    {
                        return true;
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// Chains the given edges through vertices shared by exactly two of them and returns only
        /// chains that close on themselves with at least three edges. Invalid edge ids are skipped.
        /// </summary>
        private static List<List<int>> FindEdgeLoops(DMesh3 mesh, List<int> edges)
        {
            // Maps each vertex to the given edges touching it; a vertex's list length is its
            // degree within the selection.
            Dictionary<int, List<int>> vertexEdges = new Dictionary<int, List<int>>();

            foreach (int edgeId in edges)
            {
                if (mesh.IsEdge(edgeId))
                {
                    Index2i edgeVertices = mesh.GetEdgeV(edgeId);
                    AddToMap(vertexEdges, edgeVertices.a, edgeId);
                    AddToMap(vertexEdges, edgeVertices.b, edgeId);
                }
            }

            // Every edge is consumed once. Edges of an open or branching chain are removed and
            // discarded, so they never start another walk.
            HashSet<int> remaining = new HashSet<int>(edges.Where(mesh.IsEdge));
            List<List<int>> loops = new List<List<int>>();

            while (remaining.Count > 0)
            {
                int startEdge = remaining.First();
                Index2i startVertices = mesh.GetEdgeV(startEdge);
                int startVertex = startVertices.a;

                // Starting at a degree-2 vertex lets the walk return to it. Example: edges e1
                // (v0,v1), e2 (v1,v2), e3 (v2,v0) start at v1, walk e1 to v0, e3 to v2, then e2
                // back to v1, closing a loop of three edges.
                if (CountInMap(vertexEdges, startVertices.b) == 2)
                {
                    startVertex = startVertices.b;
                }

                List<int> loop = new List<int>();
                int currentVertex = startVertex;
                int currentEdge = startEdge;
                bool closed = false;

                while (currentEdge >= 0 && remaining.Contains(currentEdge))
                {
                    remaining.Remove(currentEdge);
                    loop.Add(currentEdge);

                    Index2i edgeVertices = mesh.GetEdgeV(currentEdge);
                    int nextVertex = edgeVertices.a == currentVertex ? edgeVertices.b : edgeVertices.a;

                    if (nextVertex == startVertex)
                    {
                        closed = loop.Count >= 3;
                        break;
                    }

                    // A vertex of degree other than 2 is a chain end or a branch, so the walk
                    // stops and the loop is not closed.
                    if (CountInMap(vertexEdges, nextVertex) != 2)
                    {
                        break;
                    }

                    currentVertex = nextVertex;
                    currentEdge = -1;

                    if (!vertexEdges.TryGetValue(currentVertex, out List<int> candidates))
                    {
                        break;
                    }

                    // Continues along the first not-yet-consumed edge at the vertex. At a degree-2
                    // vertex this is the single other edge.
                    foreach (int candidate in candidates)
                    {
                        if (remaining.Contains(candidate))
                        {
                            currentEdge = candidate;
                            break;
                        }
                    }
                }

                if (closed)
                {
                    loops.Add(loop);
                }
            }

            return loops;
        }


        /// <summary>
        /// Creates the key's list the first time the key is seen; duplicate values are appended
        /// again.
        /// </summary>
        private static void AddToMap(Dictionary<int, List<int>> map, int key, int value)
        {
            if (!map.TryGetValue(key, out List<int> values))
            {
                values = new List<int>();
                map[key] = values;
            }

            values.Add(value);
        }


        /// <summary>
        /// Returns 0 for a key that is absent.
        /// </summary>
        private static int CountInMap(Dictionary<int, List<int>> map, int key)
        {
            if (!map.TryGetValue(key, out List<int> values))
            {
                return 0;
            }

            return values.Count;
        }


        /// <summary>
        /// Marks triangles whose normals point toward a probe point outside the solid, cuts along
        /// interior edges where marked and unmarked triangles meet, and passes the pieces to
        /// SelectParts.
        /// </summary>
        private static bool TrySplitByFacing(DMesh3 mesh, out DMesh3 first, out DMesh3 second)
        {
            first = null;
            second = null;

            DMeshAABBTree3 tree = new DMeshAABBTree3(mesh, true);
            Vector3d probe = FindProbePoint(mesh, tree);

            // A generalised winding number near 1 means the probe lies inside the closed surface;
            // only an outside probe gives a meaningful split by facing.
            if (Math.Abs(tree.FastWindingNumber(probe)) >= 0.5)
            {
                return false;
            }

            Dictionary<int, int> facing = new Dictionary<int, int>(mesh.TriangleCount);

            foreach (int triangleId in mesh.TriangleIndices())
            {
                mesh.GetTriInfo(triangleId, out Vector3d normal, out double area, out Vector3d centroid);
                Vector3d toProbe = probe - centroid;

                // A centroid within 1e-4 of the probe (squared distance below 1e-8) has no usable
                // direction and counts as facing.
                if (toProbe.LengthSquared < 1e-08)
                {
                    facing[triangleId] = 1;
                }
                else
                {
                    facing[triangleId] = normal.Dot(toProbe.Normalized) > 0 ? 1 : 0;
                }
            }

            HashSet<int> selected = A(mesh, facing, 1);

            // A selection that is empty or covers every triangle has no boundary to cut along.
            if (selected.Count == 0 || selected.Count == mesh.TriangleCount)
            {
                return false;
            }

            List<int> boundaryEdges = new List<int>();
            foreach (int edgeId in mesh.EdgeIndices())
            {
                Index2i edgeTriangles = mesh.GetEdgeT(edgeId);
                // Border edges, with a −1 triangle on one side, are skipped; only interior edges
                // separating inside and outside of the selection count.
                if (edgeTriangles.a >= 0 && edgeTriangles.b >= 0 && selected.Contains(edgeTriangles.a) != selected.Contains(edgeTriangles.b))
                {
                    boundaryEdges.Add(edgeId);
                }
            }

            if (boundaryEdges.Count == 0)
            {
                return false;
            }

            return SelectParts(MeshSubset.A(mesh, boundaryEdges), out first, out second);
        }


        /// <summary>
        /// Returns the bounding-box centre if it is outside the mesh; otherwise samples along the
        /// box's longest axis, and falls back to the centre when every sample is inside.
        /// </summary>
        private static Vector3d FindProbePoint(DMesh3 mesh, DMeshAABBTree3 tree)
        {
            AxisAlignedBox3d bounds = mesh.CachedBounds;
            Vector3d center = bounds.Center;

            if (Math.Abs(tree.FastWindingNumber(center)) < 0.5)
            {
                return center;
            }

            Vector3d[] axes = new Vector3d[] { Vector3d.AxisX, Vector3d.AxisY, Vector3d.AxisZ };
            double[] sizes = new double[] { bounds.Width, bounds.Height, bounds.Depth };

            int axis = 0;
            // Ties prefer Y over X and Z, and Z over X.
            if (sizes[1] >= sizes[0] && sizes[1] >= sizes[2])
            {
                axis = 1;
            }
            else if (sizes[2] >= sizes[0] && sizes[2] >= sizes[1])
            {
                axis = 2;
            }

            // Samples from −0.4 to 0.4 of the axis length in 0.05 steps; floating-point
            // accumulation decides whether 0.4 itself is reached. Example: for a length of 10,
            // candidates run from centre − 4 to centre + 4 in steps of 0.5.
            for (double t = -0.4; t <= 0.4; t += 0.05)
            {
                Vector3d candidate = center + t * sizes[axis] * axes[axis];
                if (Math.Abs(tree.FastWindingNumber(candidate)) < 0.5)
                {
                    return candidate;
                }
            }

            // The fallback centre is inside the mesh, so TrySplitByFacing then returns false.
            return center;
        }

    }
}
