namespace ElnoRex.Interfaces
{
    /// <summary>
    /// List of possible device languages.
    /// </summary>
    /// <remarks>
    /// The enum ordinals represt the language IDs defined for languages used on windows operating systems
    /// website: http://www.microsoft.com/resources/msdn/goglobal/default.mspx
    /// </remarks>
    public enum DeviceLanguage : uint
    {
        /// <summary>
        /// English US
        /// </summary>
        EnglishUS = 0x0409,
        /// <summary>
        /// English UK
        /// </summary>
        EnglishUK = 0x0809,
        /// <summary>
        /// German
        /// </summary>
        German = 0x0407,
        /// <summary>
        /// French
        /// </summary>
        French = 0x040C,
        /// <summary>
        /// Italian
        /// </summary>
        Italian = 0x0410,
        /// <summary>
        /// Spanish
        /// </summary>
        Spanish = 0x040A,
        /// <summary>
        /// Portuguese
        /// </summary>
        Portuguese = 0x0816,
        /// <summary>
        /// Dutch
        /// </summary>
        Dutch = 0x0413,
        /// <summary>
        /// Dutch Belgium
        /// </summary>
        DutchBE = 0x813,
        /// <summary>
        /// Swedish
        /// </summary>
        Swedish = 0x041D,
        /// <summary>
        /// Norwegian
        /// </summary> 
        Norwegian = 0x0414,
        /// <summary>
        /// Danish
        /// </summary>
        Danish = 0x0406,
        /// <summary>
        /// Finnish
        /// </summary>
        Finnish = 0x040B,
        /// <summary>
        /// Japanese
        /// </summary>
        Japanese = 0x0411,
        /// <summary>
        /// Chinese
        /// </summary>
        Chinese = 0x0804,
        /// <summary>
        /// Korean
        /// </summary>
        Korean = 0x0412,
        /// <summary>
        /// Polish
        /// </summary>
        Polish = 0x0415,
        /// <summary>
        /// Czech
        /// </summary>
        Czech = 0x0405,
        /// <summary>
        /// Russian
        /// </summary>
        Russian = 0x0419,
        /// <summary>
        /// Croatian
        /// </summary>
        Croatian = 0x041A,
        /// <summary>
        /// Hungarian
        /// </summary>
        Hungarian = 0x040E,
        /// <summary>
        /// Slovenian
        /// </summary>
        Slovenian = 0x0424,
        /// <summary>
        /// Bulgarian
        /// </summary>
        Bulgarian = 0x0402,
        /// <summary>
        /// Romanian
        /// </summary>
        Romanian = 0x0418,
        /// <summary>
        /// Slovak
        /// </summary>
        Slovak = 0x041B,
        /// <summary>
        /// Serbian
        /// </summary>
        Serbian = 0x042E,
        /// <summary>
        /// Greek
        /// </summary>
        Greek = 0x0408,
        /// <summary>
        /// Turkish
        /// </summary>
        Turkish = 0x041F,
        /// <summary>
        /// Hindi Indien
        /// </summary>
        Hindi = 0x0439,
    }
}
