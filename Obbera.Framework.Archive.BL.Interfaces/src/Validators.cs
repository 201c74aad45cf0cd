/*
 * Defines a check on one archive node that yields a localizable error for it.
 */
namespace Obbera.Framework.Archive.BL.Interfaces.Validators
{
    public interface IArchiveNodeValidator
    {
        ILocalizableString GetError(IArchiveNode archiveNode);
    }
}
