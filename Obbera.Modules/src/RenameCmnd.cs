using System.Resources;
using Obbera.Base;
using Obbera.Framework.Archive.BL;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Commands;

namespace Obbera.Modules
{
    /// <summary>
    /// Renames a node of the explorer tree. Without a name it starts the in-place editing of the
    /// node's view model (its name box is bound to Name); with a name it gives the node that name,
    /// which marks it Changed and runs the name validators.
    /// </summary>
    public class RenameCmnd : IArchiveCmnd
    {
        private readonly ResourceManager _rm;
        private readonly IArchiveNode _node;
        private readonly MeasurementTreeNodeVm _nodeVm;

        public RenameCmnd(ResourceManager rm, IArchiveNode node, MeasurementTreeNodeVm nodeVm)
        {
            _rm = rm;
            _node = node;
            _nodeVm = nodeVm;
        }

        public string Text
        {
            get { return Localize.GetText(_rm, "Button.Explorer.Rename"); }
        }

        public bool CanExecute(object parameter)
        {
            return _node.ModificationState != Modification.Deleted;
        }

        public void Execute(object parameter)
        {
            string name = parameter as string;
            if (name == null)
            {
                StartEditing();
                return;
            }
            _node.Name = name;
        }

        private void StartEditing()
        {
            _nodeVm.IsEditable = true;
        }
    }
}
