using Obbera.Framework.Archive.DA.Interfaces.Search;

namespace Obbera.Framework.Archive.DA.Search
{
    /// <summary>
    /// Search filter data holding a node name string, null until assigned.
    /// </summary>
    public class NodeFilterData : INodeFilterData
    {
        public string Name { get; set; }
    }
}
