/*
 * Lets an implementer hand out a LocalizerClass for text lookup.
 */
namespace Obbera.Modules.Interfaces
{
    public interface ILocalizeSupport
    {
        LocalizerClass localize { get; }
    }
}
