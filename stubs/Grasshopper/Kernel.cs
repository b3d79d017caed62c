// Stand-in for Grasshopper, the host program (not served): the members the plug-in calls, plus the
// host's part that a test or the example plays: parameters are registered by the component's
// constructor, data goes into an input parameter as a tree, ComputeData runs one solve, and the
// output trees, runtime messages and drawn wires can be read back. It is not Grasshopper.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;

namespace Grasshopper.Kernel
{
    public enum GH_ParamAccess { item, list, tree }

    public enum GH_Exposure { hidden = 0, primary = 2, secondary = 4, tertiary = 8 }

    public enum GH_RuntimeMessageLevel { Blank, Remark, Warning, Error }

    /// <summary>A registered input or output parameter and the data tree it holds.</summary>
    public class GH_Param
    {
        public string Name { get; set; }
        public string NickName { get; set; }
        public string Description { get; set; }
        public GH_ParamAccess Access { get; set; }
        public bool Optional { get; set; }
        /// <summary>What the parameter holds: the host's input, or what a solve set.</summary>
        public IGH_Structure Data { get; set; } = new GH_Structure<IGH_Goo>();

        /// <summary>Host side: puts one item into the input tree; a plain object is wrapped.</summary>
        public void AddData(GH_Path path, object value)
        {
            var tree = Data as GH_Structure<IGH_Goo> ?? new GH_Structure<IGH_Goo>();
            tree.Append(value as IGH_Goo ?? new GH_ObjectWrapper(value), path);
            Data = tree;
        }
    }

    public class GH_ParamServer
    {
        public List<GH_Param> Input { get; } = new List<GH_Param>();
        public List<GH_Param> Output { get; } = new List<GH_Param>();
    }

    public abstract class GH_ParamManager
    {
        private readonly List<GH_Param> list;

        protected GH_ParamManager(List<GH_Param> list) { this.list = list; }

        public GH_Param this[int index] => list[index];

        /// <summary>
        /// Every Add method here registers the same untyped parameter with no type and no
        /// conversion, unlike Grasshopper, which creates a parameter of the named kind that
        /// converts incoming data to that type.
        /// </summary>
        protected int Add(string name, string nickname, string description, GH_ParamAccess access)
        {
            list.Add(new GH_Param { Name = name, NickName = nickname, Description = description, Access = access });
            return list.Count - 1;
        }
    }

    public class GH_InputParamManager : GH_ParamManager
    {
        public GH_InputParamManager(List<GH_Param> list) : base(list) { }
        public int AddGenericParameter(string name, string nickname, string description, GH_ParamAccess access) => Add(name, nickname, description, access);
        public int AddCurveParameter(string name, string nickname, string description, GH_ParamAccess access) => Add(name, nickname, description, access);
        public int AddNumberParameter(string name, string nickname, string description, GH_ParamAccess access) => Add(name, nickname, description, access);
        public int AddTextParameter(string name, string nickname, string description, GH_ParamAccess access) => Add(name, nickname, description, access);
    }

    public class GH_OutputParamManager : GH_ParamManager
    {
        public GH_OutputParamManager(List<GH_Param> list) : base(list) { }
        public int AddGenericParameter(string name, string nickname, string description, GH_ParamAccess access) => Add(name, nickname, description, access);
        public int AddCurveParameter(string name, string nickname, string description, GH_ParamAccess access) => Add(name, nickname, description, access);
        public int AddMeshParameter(string name, string nickname, string description, GH_ParamAccess access) => Add(name, nickname, description, access);
        public int AddPointParameter(string name, string nickname, string description, GH_ParamAccess access) => Add(name, nickname, description, access);
    }

    public interface IGH_DataAccess
    {
        bool GetDataTree<T>(string name, out GH_Structure<T> tree) where T : IGH_Goo;
        bool GetDataList<T>(string name, List<T> list);
        bool SetDataTree(int index, IGH_Structure tree);
        bool SetDataList(string name, IEnumerable data);
    }

    public interface IGH_PreviewArgs
    {
        Rhino.Display.DisplayPipeline Display { get; }
    }

    /// <summary>Host side: preview arguments over a display that keeps what is drawn.</summary>
    public class GH_PreviewArgs : IGH_PreviewArgs
    {
        public Rhino.Display.DisplayPipeline Display { get; } = new Rhino.Display.DisplayPipeline();
    }

    public abstract class GH_DocumentObject
    {
        protected GH_DocumentObject(string name, string nickname, string description, string category, string subCategory)
        {
            Name = name;
            NickName = nickname;
            Description = description;
            Category = category;
            SubCategory = subCategory;
        }

        public string Name { get; }
        public string NickName { get; }
        public string Description { get; }
        public string Category { get; }
        public string SubCategory { get; }
        public abstract Guid ComponentGuid { get; }
        public virtual GH_Exposure Exposure => GH_Exposure.primary;
    }

    public abstract class GH_Component : GH_DocumentObject
    {
        private readonly List<(GH_RuntimeMessageLevel Level, string Text)> messages = new List<(GH_RuntimeMessageLevel, string)>();

        protected GH_Component(string name, string nickname, string description, string category, string subCategory)
            : base(name, nickname, description, category, subCategory)
        {
            RegisterInputParams(new GH_InputParamManager(Params.Input));
            RegisterOutputParams(new GH_OutputParamManager(Params.Output));
        }

        public GH_ParamServer Params { get; } = new GH_ParamServer();
        public bool Hidden { get; set; }
        public bool Locked { get; set; }
        public virtual bool IsPreviewCapable => false;

        protected abstract void RegisterInputParams(GH_InputParamManager pManager);
        protected abstract void RegisterOutputParams(GH_OutputParamManager pManager);
        protected abstract void SolveInstance(IGH_DataAccess DA);

        public virtual void ClearData()
        {
            messages.Clear();
            foreach (GH_Param output in Params.Output)
                output.Data = new GH_Structure<IGH_Goo>();
        }

        public virtual void DrawViewportMeshes(IGH_PreviewArgs args) { }
        public virtual void DrawViewportWires(IGH_PreviewArgs args) { }

        public void AddRuntimeMessage(GH_RuntimeMessageLevel level, string text) => messages.Add((level, text));

        public IList<string> RuntimeMessages(GH_RuntimeMessageLevel level) => messages.Where(m => m.Level == level).Select(m => m.Text).ToList();

        /// <summary>Host side: clears the outputs and messages, then runs one solve over the inputs.</summary>
        public void ComputeData()
        {
            ClearData();
            // SolveInstance runs exactly once, whatever the parameters' access, unlike
            // Grasshopper, which repeats the solve over matched items or branches of item- and
            // list-access inputs.
            SolveInstance(new DataAccess(this));
        }

        private sealed class DataAccess : IGH_DataAccess
        {
            private readonly GH_Component owner;

            public DataAccess(GH_Component owner) { this.owner = owner; }

            private GH_Param Input(string name) => owner.Params.Input.FirstOrDefault(p => p.Name == name);

            public bool GetDataTree<T>(string name, out GH_Structure<T> tree) where T : IGH_Goo
            {
                tree = new GH_Structure<T>();
                GH_Param param = Input(name);
                if (param == null)
                    return false;
                foreach (GH_Path path in param.Data.Paths)
                {
                    tree.AppendRange(new List<T>(), path);
                    foreach (object item in param.Data.get_Branch(path))
                    {
                        if (item is T value)
                            tree.Append(value, path);
                    }
                }
                return true;
            }

            public bool GetDataList<T>(string name, List<T> list)
            {
                GH_Param param = Input(name);
                if (param == null)
                    return false;
                // All branches are flattened into the one list and null items are dropped, whereas
                // Grasshopper hands a list-access input one branch per solve.
                foreach (IGH_Goo item in param.Data.AllData(true))
                {
                    if (item is T goo)
                        list.Add(goo);
                    else if (item.ScriptVariable() is T value)
                        list.Add(value);
                }
                return list.Count > 0 || param.Optional;
            }

            public bool SetDataTree(int index, IGH_Structure tree)
            {
                owner.Params.Output[index].Data = tree;
                return true;
            }

            public bool SetDataList(string name, IEnumerable data)
            {
                GH_Param param = owner.Params.Output.FirstOrDefault(p => p.Name == name);
                if (param == null)
                    return false;
                var tree = new GH_Structure<IGH_Goo>();
                var path = new GH_Path(0);
                tree.AppendRange(new List<IGH_Goo>(), path);
                foreach (object item in data)
                    tree.Append(item as IGH_Goo ?? new GH_ObjectWrapper(item), path);
                param.Data = tree;
                return true;
            }
        }
    }
}
