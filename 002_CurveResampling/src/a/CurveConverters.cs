using System.Linq;
using g4;

namespace a
{
    public static class CurveConverter
    {
        /// <summary>The same vertices as a curve, closed when the first and last vertex coincide.</summary>
        public static DCurve3 A(PolyLine3d polyline)
        {
            bool closed = polyline.VertexCount > 2 && (polyline[0] - polyline[polyline.VertexCount - 1]).LengthSquared == 0;
            return new DCurve3(polyline.Vertices, closed);
        }
    }

    public static class PolylineConverter
    {
        /// <summary>Every point of a Rhino polyline, the closing duplicate included.</summary>
        public static DCurve3 A(Rhino.Geometry.Polyline polyline)
        {
            return new DCurve3(polyline.Select(point => new Vector3d(point.X, point.Y, point.Z)), polyline.IsClosed);
        }
    }
}
