using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.BusinessObjects.Measurement.Services;

namespace Obbera.BusinessObjects.Measurement.T835.Services
{
    /// <summary>
    ///     The protocol writer.
    /// </summary>
    internal sealed class ProtocolWriterService : ProtocolXmlFileWriterService
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="ProtocolWriterService" /> class.
        /// </summary>
        /// <param name="protocolToSave">The protocol to save.</param>
        /// <param name="fileToSaveInto">The file to save into.</param>
        public ProtocolWriterService(IProtocol protocolToSave, string fileToSaveInto)
        {
            this.CurrentFileName = fileToSaveInto;
            this.CurrentProtocol = protocolToSave;
        }

        #region Methods

        /// <summary>
        ///     Does the write.
        /// </summary>
        protected override void DoWrite()
        {
            ProtocolReaderWriterXml protocolReaderWriterXml = new ProtocolReaderWriterXml();
            protocolReaderWriterXml.SaveProtocolIntoFile(this.CurrentProtocol, this.CurrentFileName);
        }

        #endregion
    }
}
