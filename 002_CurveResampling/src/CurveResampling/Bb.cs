using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using g4;
using Rhino.Geometry;
using Vector3d = g4.Vector3d;

namespace CurveResampling
{
    /// <summary>Converts g4 geometry to Rhino geometry.</summary>
    internal static class Bb
    {
        /// <summary>A Rhino mesh with the mesh's vertices and its triangles as faces, in triangle order.</summary>
        public static Mesh A(DMesh3 mesh)
        {
            var result = new Mesh();
            var vertexIds = new Dictionary<int, int>();
            foreach (int vertex in mesh.VertexIndices())
            {
                Vector3d position = mesh.GetVertex(vertex);
                vertexIds[vertex] = result.Vertices.Add(position.x, position.y, position.z);
            }
            foreach (int triangle in mesh.TriangleIndices())
            {
                Index3i corners = mesh.GetTriangle(triangle);
                result.Faces.AddFace(vertexIds[corners.a], vertexIds[corners.b], vertexIds[corners.c]);
            }
            return result;
        }

        /// <summary>A polyline curve through the points.</summary>
        public static Curve a(List<Point3d> points) => new PolylineCurve(points);

        public static class hh
        {
            /// <summary>
            /// The source's mesh with each face in the given colour, in the face order of Bb.A. Faces
            /// get vertices of their own so that neighbouring faces keep their own colours.
            /// </summary>
            public static Mesh a(global::a.am.a source, List<Color> faceColors)
            {
                DMesh3 mesh = source.A();
                var result = new Mesh();
                int face = 0;
                foreach (int triangle in mesh.TriangleIndices())
                {
                    Index3i corners = mesh.GetTriangle(triangle);
                    int first = result.Vertices.Count;
                    foreach (int vertex in new[] { corners.a, corners.b, corners.c })
                    {
                        Vector3d position = mesh.GetVertex(vertex);
                        result.Vertices.Add(position.x, position.y, position.z);
                        result.VertexColors.Add(faceColors[face]);
                    }
                    result.Faces.AddFace(first, first + 1, first + 2);
                    face++;
                }
                return result;
            }
        }
    }
}
