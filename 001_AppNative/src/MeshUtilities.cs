using System;
using System.Collections.Generic;
using g4;

namespace App.Native;

public partial class MeshUtilities
{
    /// <summary>Parts below this fraction of the largest part's measure count as fragments.</summary>
    public const double gX = 0.05;

    public static DMesh3 A(DMesh3 mesh) => throw new NotImplementedException();
    public static List<double> A(DMesh3 mesh, List<double> heatMap) => throw new NotImplementedException();
    public static List<Geometry.WeightSample> B(List<double> values) => throw new NotImplementedException();
    public static List<double> A(double lo, double hi, double lo2, double hi2, List<double> values) => throw new NotImplementedException();
    public static List<double> c(List<double> values) => throw new NotImplementedException();
    public static (List<double>, List<double>) a(DMesh3 mesh, List<Vector3d> normals) => throw new NotImplementedException();
    public static void A(DMesh3 mesh, int iterations) => throw new NotImplementedException();
    public static (DMesh3, List<double>) A(DMesh3 first, DMesh3 second) => throw new NotImplementedException();
    public static (List<double>, List<int>) A(DMesh3 mesh, double angle) => throw new NotImplementedException();
    public static HashSet<int> A(DMesh3 mesh, Dictionary<int, int> flags, int flag) => throw new NotImplementedException();
}
