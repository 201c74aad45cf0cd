/*
 * Adapts the base .arg writer service by storing the protocol and target path, and Write hands
 * them to a new ProtocolReaderWriterArg to save.
 */
namespace Obbera.BusinessObjects.Measurement.T480.Services
{
    using Interfaces;
    using Library.Measurement;
    using Measurement.Services;

    sealed class ProtocolWriterService : ProtocolArgFileWriterService
    {
        public ProtocolWriterService(IProtocol protocolToSave, string fileToSaveInto)
        {
            CurrentFileName = fileToSaveInto;
            CurrentProtocol = protocolToSave;
        }

        public override void Write()
        {
            ProtocolReaderWriterArg readerWriter = new ProtocolReaderWriterArg();
            // A new reader-writer is created for each Write call.
            readerWriter.SaveProtocolIntoFile(CurrentProtocol, CurrentFileName);
        }
    }
}
