using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.BusinessObjects.Measurement.Services;
using Obbera.DataAccess.Interfaces;

namespace Obbera.BusinessObjects.Measurement.T835.Services
{
    /// <summary>
    ///     The protocol reader.
    /// </summary>
    internal sealed class ProtocolReaderService : ProtocolXmlFileReaderService
    {
        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="ProtocolReaderService"/> class.
        /// </summary>
        /// <param name="fileNameToReadFrom"> The file name to read from. </param>
        /// <param name="protocolToReadInto"> The protocol to read into. </param>
        /// <param name="unitConfig"> The unit config. </param>
        public ProtocolReaderService(
            string fileNameToReadFrom, IProtocol protocolToReadInto, IUnitConfig unitConfig)
        {
            this.CurrentFileName = fileNameToReadFrom;
            this.CurrentProtocol = protocolToReadInto;
            this.CurrentUnitConfig = unitConfig;
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Does the read.
        /// </summary>
        /// <returns> Returns the protocol. </returns>
        protected override IProtocol DoRead()
        {
            IProtocolReaderWriter protocolReaderWriterXml = new ProtocolReaderWriterXml();

            IProtocol protocol = protocolReaderWriterXml.ReadProtocolFromFile(
                this.CurrentProtocol, this.CurrentUnitConfig, this.CurrentFileName);

            return protocol;
        }

        #endregion
    }
}
