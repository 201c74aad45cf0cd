/*
 * Adapts the base .arg reader service by storing the file name, target protocol and unit config,
 * which Read then hands to a new ProtocolReaderWriterArg.
 */
namespace Obbera.BusinessObjects.Measurement.T480.Services
{
    using Interfaces;
    using Library.Measurement;
    using Measurement.Services;
    using Obbera.BusinessObjects.Measurement.Interfaces.Services;
    using Obbera.DataAccess.Interfaces;



    sealed class ProtocolReaderService : ProtocolArgFileReaderService
    {
        /// <summary>
        /// Read depends on these three base properties, so they are assigned here before any read
        /// can run.
        /// </summary>
        public ProtocolReaderService(IProtocol protocolToReadInto, string fileToReadFrom, IUnitConfig unitConfig)
        {
            CurrentFileName = fileToReadFrom;
            CurrentProtocol = protocolToReadInto;
            CurrentUnitConfig = unitConfig;
        }

        public override IProtocol Read()
        {
            ProtocolReaderWriterArg readerWriter = new ProtocolReaderWriterArg();
            // The reader's returned protocol is passed straight back to the caller.
            IProtocol protocol = readerWriter.ReadProtocolFromFile(CurrentProtocol,
                CurrentUnitConfig, CurrentFileName);

            return protocol;
        }
    }
}
