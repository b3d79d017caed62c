using System;
using System.Collections.Generic;
using g4;

namespace App.Native;

public static class PolylineTools
{
    public static PolyLine3d a(PolyLine3d line, int segments) => throw new NotImplementedException();
    public static PolyLine3d A(List<Vector3d> points) => throw new NotImplementedException();
    public static int A(DMesh3 mesh) => throw new NotImplementedException();
    public static double a(DMesh3 mesh) => throw new NotImplementedException();
}

public static class VectorMath
{
    public static double A(Vector3d p, Vector3d q) => throw new NotImplementedException();
}

public static class MeshNormals
{
    public static (List<Vector3d>, List<double>) A(DMesh3 mesh, List<double> heatMap, bool flag) => throw new NotImplementedException();
}

public static class MeshSubset
{
    public static List<DMesh3> A(DMesh3 mesh, List<int> edgeIds) => throw new NotImplementedException();
}
