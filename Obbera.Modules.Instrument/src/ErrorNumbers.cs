namespace Obbera.Modules.Instrument
{
    /// <summary>
    /// Numbers of the ErrorBox messages ("Error.&lt;number&gt;" resources) the configuration pages show.
    /// The original numbers are not known here; these only keep the messages apart.
    /// </summary>
    public enum ErrorNumbers
    {
        UserAlreadyExist = 24040,
        FailureWriteUnits,
        QuestionToFirmwareReset,
        InfoFirmwareReset,
        FailureFirmwareUpdate,
        ValueOutOfRange,
        NotPrintableCharacters,
        CannotLoadLogoFile,
        CannotWriteDataToDevice
    }
}
