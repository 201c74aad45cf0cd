using System;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.BusinessObjects.Measurement.Interfaces.Services;
using Obbera.BusinessObjects.Measurement.Services;
using Obbera.DataAccess.Interfaces;

namespace Obbera.BusinessObjects.Measurement.T835.Services
{
    /// <summary>
    ///     The protocol persistence service.
    /// </summary>
    public sealed class ProtocolPersistenceService : ProtocolFilePersistenceService
    {
        /// <summary>
        ///     Saves the specified protocol to save.
        /// </summary>
        /// <param name="protocolToSave"> The protocol to save. </param>
        /// <param name="fileToSaveInto"> The file to save into. </param>
        public override void Save(IProtocol protocolToSave, string fileToSaveInto)
        {
            if (protocolToSave != null && !String.IsNullOrWhiteSpace(fileToSaveInto))
            {
                IProtocolWriterService protocolWriterService = new ProtocolWriterService(protocolToSave, fileToSaveInto);
                protocolWriterService.Write();
            }    
        }

        /// <summary>
        ///     Reads from the file.
        /// </summary>
        /// <param name="protocolToReadInto"> The protocol to read into. </param>
        /// <param name="fileToReadFrom"> The file to read from. </param>
        /// <param name="config"> The unit config. </param>
        /// <returns> Returns the protocol file. </returns>
        public override IProtocol Read(IProtocol protocolToReadInto, string fileToReadFrom, IUnitConfig config)
        {
            IProtocol protocolFile = protocolToReadInto ?? new Protocol();
            if (!String.IsNullOrWhiteSpace(fileToReadFrom))
            {
                IProtocolReaderService protocolReaderService = new ProtocolReaderService(fileToReadFrom, protocolToReadInto, config);
                protocolFile = protocolReaderService.Read();
            }           
            return protocolFile;
        }
    }
}
