using System;
using Grasshopper.Kernel;

namespace CurveResampling
{
    /// <summary>
    /// The base of the plug-in's components: passes name, description, category and sub-category
    /// to Grasshopper and supplies the component id and exposure.
    /// </summary>
    public abstract class ComponentBase : GH_Component
    {
        private readonly Guid componentId;
        protected GH_Exposure qc = GH_Exposure.primary;

        public enum ComponentCategory { qS }

        protected ComponentBase(string name, string nickname, string description, byte[] icon, Guid id, string category, string subCategory, ComponentCategory group)
            : base(name, nickname, description, category, subCategory)
        {
            componentId = id;
            Icon = icon;
        }

        public byte[] Icon { get; }

        public override Guid ComponentGuid => componentId;

        public override GH_Exposure Exposure => qc;
    }
}
