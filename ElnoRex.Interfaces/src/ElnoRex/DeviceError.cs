/*
 * Lists the error outcomes a device operation can report. None comes first, so it is also the
 * default value zero of the enum.
 */
namespace ElnoRex
{
    /// <summary>
    /// Possible device errors.
    /// </summary>
    public enum DeviceError
    {
        /// <summary>
        /// Members have implicit values counting up from zero. Inserting one in the middle
        /// renumbers every later member, so append new ones at the end if the numbers are stored or
        /// exchanged.
        /// </summary>
        None
        , NotImplemented
        , PortNotAvailable
        , PortInUse
        , PowerOff
        , NoConnection
        , Zeroing
        , InvalidResponse
        , CommandFailed
        , OtherObberaDevice
        , ProgramRunning
        , ValuesNotPlausible
        , InvalidDateTime
        , InvalidValue
        , NotSupportedByDevice
        , InvalidDeviceState
        , TooMuchFolders
        , TooMuchLocations
        , CannotRemoveActualMeasurePlace
        , InvalidIdentifier
        , Obbera350ControllerNotStarted
        , RefrigerantNotAvailable
        , FuelNotAvailable
        , IsVirgin
        , InvalidCharactersInIdendifier
        , TransferCancel
        , ReadIdFromMassStorageFile
        , Timeout
        , NoResponse
        , OutOfService
        , FolderLocked
        , DEVICE_RESET_REQUIRED
        , InternalDataNull
        , RefrigerantsIllegalLength
        , ProbeIsNull
        , UnknownError
        , ICommunicationStillRunning
        , DataMemoryEmpty
        , ErrDevStorageNotEnoughSpace
    }
}
