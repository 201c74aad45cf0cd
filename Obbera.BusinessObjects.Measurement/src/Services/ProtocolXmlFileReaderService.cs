/*
 * Implements Read for XML readers as a guard around the subclass's DoRead.
 */
namespace Obbera.BusinessObjects.Measurement.Services
{
    using Interfaces;
    using Library.Measurement;

    public abstract class ProtocolXmlFileReaderService : ProtocolFileReaderService
    {
        protected abstract IProtocol DoRead();

        #region Overrides of ProtocolFileReaderService

        /// <summary>
        /// CurrentProtocol is made non-null first, so a blank file name returns the existing
        /// protocol or a new empty one; otherwise DoRead's result replaces it.
        /// </summary>
        public override IProtocol Read()
        {
            if (CurrentProtocol == null) {
                CurrentProtocol = new Protocol();
            }
            if (!string.IsNullOrWhiteSpace(CurrentFileName) ) {
                CurrentProtocol = DoRead();
            }
            return CurrentProtocol;
        }

        #endregion         
    }
}
