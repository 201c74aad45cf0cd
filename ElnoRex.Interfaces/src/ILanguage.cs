namespace ElnoRex.Interfaces
{
    /// <summary>
    /// Interface to access the device language settings
    /// </summary>
    public interface ILanguage
    {
        /// <summary>
        /// Gets the possible languages the device supports.
        /// </summary>
        DeviceLanguage[] PossibleLanguages { get; }
        /// <summary>
        /// Gets or Sets the actual language of the device or to be configured.
        /// </summary>
        DeviceLanguage Language { get; set; }
    }
}
