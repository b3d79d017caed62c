using System.Collections.Generic;
using System.Linq;
using g4;

namespace a.am
{
    /// <summary>
    /// The mesh and values of a slicing source with their two setters. The setters named a sit
    /// here, in the base class, because a class can't hold members named as itself.
    /// </summary>
    public abstract class SourceData
    {
        protected DMesh3 mesh;
        protected List<double> values = new List<double>();

        /// <summary>Sets the per-vertex values that are sliced.</summary>
        public void a(List<double> values) => this.values = values;

        /// <summary>Moves the mesh's vertices, in vertex order, to the given positions.</summary>
        public void a(List<Vector3d> positions)
        {
            for (int vertex = 0; vertex < positions.Count && vertex < mesh.VertexCount; vertex++)
                mesh.SetVertex(vertex, positions[vertex]);
        }
    }

    /// <summary>
    /// A slicing source: a mesh, its per-vertex values, the per-vertex channels that are mapped onto
    /// the curves, and the solver groups that the preview paints. Lists are stored and may be
    /// filled in place; all are empty at first.
    /// </summary>
    public class a : SourceData
    {
        private List<double> slews = new List<double>();
        private List<double> referenceHeights = new List<double>();
        private List<double> tiltFront = new List<double>();
        private List<double> tiltSide = new List<double>();
        private List<double> plies = new List<double>();
        private List<double> tips = new List<double>();
        private List<double> scales = new List<double>();
        private List<int> fixedFaces = new List<int>();
        private List<int> supportFaces = new List<int>();
        private List<List<int>> forceGroups = new List<List<int>>();
        private List<int> groupIds = new List<int>();
        private List<List<int>> motionGroups = new List<List<int>>();

        public a(DMesh3 mesh) { this.mesh = mesh; }

        public DMesh3 A() => mesh;
        public List<double> j() => values;
        public List<double> b() => slews;
        public List<double> r() => referenceHeights;
        public List<double> p() => tiltFront;
        public List<double> Q() => tiltSide;
        public List<double> q() => plies;
        public List<double> R() => tips;
        public List<double> s() => scales;
        /// <summary>Face ids of the fixed group.</summary>
        public List<int> E() => fixedFaces;
        /// <summary>Face ids of the second fixed group.</summary>
        public List<int> e() => supportFaces;
        /// <summary>Face-id groups of the forces, coloured through U().</summary>
        public List<List<int>> u() => forceGroups;
        /// <summary>The group id of each force and motion group.</summary>
        public List<int> U() => groupIds;
        /// <summary>Vertex-id groups of the motions.</summary>
        public List<List<int>> W() => motionGroups;

        /// <summary>The unit normal of each triangle, in triangle order.</summary>
        public IEnumerable<Vector3d> J() => mesh.TriangleIndices().Select(mesh.GetTriNormal);

        /// <summary>An independent copy: its own mesh and lists.</summary>
        public a aC()
        {
            var copy = new a(mesh == null ? null : new DMesh3(mesh)) { values = values.ToList() };
            copy.slews = slews.ToList();
            copy.referenceHeights = referenceHeights.ToList();
            copy.tiltFront = tiltFront.ToList();
            copy.tiltSide = tiltSide.ToList();
            copy.plies = plies.ToList();
            copy.tips = tips.ToList();
            copy.scales = scales.ToList();
            copy.fixedFaces = fixedFaces.ToList();
            copy.supportFaces = supportFaces.ToList();
            copy.forceGroups = forceGroups.Select(group => group.ToList()).ToList();
            copy.groupIds = groupIds.ToList();
            copy.motionGroups = motionGroups.Select(group => group.ToList()).ToList();
            return copy;
        }
    }
}
