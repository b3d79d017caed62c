// Stand-in for Grasshopper's data trees (the host program, not served): paths and structures
// holding goo items in branches, with the members the plug-in and the host's part call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel.Types;

namespace Grasshopper.Kernel.Data
{
    public class GH_Path : IEquatable<GH_Path>
    {
        public GH_Path(params int[] indices) { Indices = indices ?? Array.Empty<int>(); }

        public int[] Indices { get; }

        public bool Equals(GH_Path other) => other != null && Indices.SequenceEqual(other.Indices);
        public override bool Equals(object obj) => Equals(obj as GH_Path);
        public override int GetHashCode() => Indices.Aggregate(17, (hash, index) => hash * 31 + index);
        public override string ToString() => "{" + string.Join(";", Indices) + "}";
    }

    public interface IGH_Structure
    {
        int PathCount { get; }
        int DataCount { get; }
        IList<GH_Path> Paths { get; }
        IList get_Branch(GH_Path path);
        IEnumerable<IGH_Goo> AllData(bool skipNulls);
    }

    public class GH_Structure<T> : IGH_Structure, IEnumerable where T : IGH_Goo
    {
        /// <summary>
        /// Paths are kept in the order they were first appended, so Paths and the enumeration
        /// follow that order, unlike Grasshopper's GH_Structure, which keeps its paths sorted.
        /// </summary>
        private readonly List<GH_Path> paths = new List<GH_Path>();
        private readonly List<List<T>> branches = new List<List<T>>();

        public int PathCount => paths.Count;
        public int DataCount => branches.Sum(branch => branch.Count);
        public IList<GH_Path> Paths => paths;
        public IList<List<T>> Branches => branches;

        public bool PathExists(GH_Path path) => paths.Contains(path);

        public List<T> get_DataList(GH_Path path)
        {
            int index = paths.IndexOf(path);
            return index < 0 ? null : branches[index];
        }

        IList IGH_Structure.get_Branch(GH_Path path) => get_DataList(path);

        public void Append(T item, GH_Path path) => Branch(path).Add(item);

        public void AppendRange(IEnumerable<T> items, GH_Path path) => Branch(path).AddRange(items);

        public IEnumerable<IGH_Goo> AllData(bool skipNulls) => branches.SelectMany(branch => branch).Where(item => !skipNulls || item != null).Cast<IGH_Goo>();

        public IEnumerator GetEnumerator() => branches.SelectMany(branch => branch).GetEnumerator();

        private List<T> Branch(GH_Path path)
        {
            List<T> branch = get_DataList(path);
            if (branch == null)
            {
                branch = new List<T>();
                paths.Add(path);
                branches.Add(branch);
            }
            return branch;
        }
    }
}
