// Stand-in for Rhino, the host program (not served): the active document's tolerance, the
// command line as standard output, and a display that keeps the polylines drawn on it.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Rhino.Geometry;

namespace Rhino
{
    public class RhinoDoc
    {
        /// <summary>The document that is open; one exists from the start, as in a running Rhino.</summary>
        public static RhinoDoc ActiveDoc { get; set; } = new RhinoDoc();

        /// <summary>A setting of the document, 0.001 unless set.</summary>
        public double ModelAbsoluteTolerance { get; set; } = 0.001;
    }

    public static class RhinoApp
    {
        public static void WriteLine(string message) => System.Console.WriteLine(message);
    }
}

namespace Rhino.Display
{
    public class DisplayPipeline
    {
        public List<(List<Point3d> Points, Color Color, int Thickness)> DrawnPolylines { get; } = new List<(List<Point3d>, Color, int)>();

        public void DrawPolyline(IEnumerable<Point3d> polyline, Color color, int thickness) => DrawnPolylines.Add((polyline.ToList(), color, thickness));
    }
}
