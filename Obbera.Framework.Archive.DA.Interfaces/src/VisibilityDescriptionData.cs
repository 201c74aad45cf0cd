/*
 * Visibility is either static or dynamic, each either visible or invisible.
 */
namespace Obbera.Framework.Archive.DA.Interfaces
{
    public enum VisibilityDescriptionData
    {
        StaticVisible,
        StaticInvisible,
        DynamicVisible,
        DynamicInvisible
    }
}
