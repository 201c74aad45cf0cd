namespace Obbera.Base
{
    /// <summary>
    /// Unique labels of the two generated section channels (protocol number and point number).
    /// </summary>
    public static class SectionChannelLabels
    {
        public const string UniqueSectionLabel = "SectionChannel";

        public const string UniquePointLabel = "SectionPointChannel";
    }
}
