/*
 * Declares the archive command interfaces. Every command has CanExecute and Execute on an untyped
 * parameter. Shown commands add text, tooltip and image. Add, custom-node and custom-tree commands
 * each carry the description they act for.
 */
using Obbera.Framework.Archive.BL.Interfaces.Description;

namespace Obbera.Framework.Archive.BL.Interfaces.Commands
{
    public interface IArchiveCmnd
    {
        bool CanExecute(object parameter);
        void Execute(object parameter);
    }

    public interface ICustomTreeCmnd : IStaticTextCmnd
    {
        ICustomTreeCommandDescription Description { get; }
    }

    public interface IStaticTextCmnd : IArchiveCmnd
    {
        string Text { get; }
        string ToolTip { get; }
        string Image { get; }
        ResourceType ImageResourceType { get; }
    }

    public interface IAddCmnd : IArchiveCmnd
    {
        IArchiveNodeDescription NodeDescription { get; }
    }

    public interface ICustomNodeCmnd : IStaticTextCmnd
    {
        ICustomNodeCommandDescription Description { get; }
    }
}
