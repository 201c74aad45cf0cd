/*
 * Callback signatures for modification-state, parameter, node, tree, before-store, before-paste
 * and active-state notifications, plus the contract for looking up localized strings and images by
 * id.
 */
using System.Collections.Generic;
using System.Windows.Media.Imaging;

namespace Obbera.Framework.Archive.BL.Interfaces
{
    public delegate void SimplePropertyChangedHandler();
    /// <summary>
    /// Gets both the previous and the new modification state, so a handler can compare them without
    /// keeping its own copy.
    /// </summary>
    public delegate void MofificationStateChangedHandler(IModification oldState, IModification newState);
    public delegate void ParameterChangedHandler(IParameter parameter);
    public delegate void NodeEventHandler(IArchiveNode node);
    public delegate void TreeEventHandler(IArchiveTree tree);
    public delegate void BeforeStoreHandler(IBeforeStoreEventArgs e);
    public delegate void BeforePasteHandler(IBeforePasteEventArgs e);
    /// <summary>
    /// Gets both the node and the parameter, so one handler can serve parameters from many nodes.
    /// </summary>
    public delegate void IsActiveChangedHandler(IArchiveNode node, IParameter parameter);

    public interface ILocalizer
    {
        /// <summary>
        /// The three GetString overloads differ only in how message parameters are passed: as a
        /// list, as a single string, or not at all.
        /// </summary>
        string GetString(string strId, List<string> strMessageParameters);
        string GetString(string strId, string strMessageParameter);
        string GetString(string strId);
        /// <summary>
        /// The return type is nullable, so callers must handle an id that yields no image.
        /// </summary>
        BitmapImage? GetImage(string strId);
    }
}
