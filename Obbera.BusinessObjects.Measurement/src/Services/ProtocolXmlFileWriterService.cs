/*
 * Implements Write for XML writers as a guard around the subclass's DoWrite.
 */
namespace Obbera.BusinessObjects.Measurement.Services
{
    public abstract class ProtocolXmlFileWriterService : ProtocolFileWriterService 
    {
        protected abstract void DoWrite();

        #region Overrides of ProtocolFileWriterService

        /// <summary>
        /// DoWrite runs only when a protocol is set and the file name is not blank; otherwise Write
        /// does nothing and reports nothing.
        /// </summary>
        public override void Write()
        {
            if (CurrentProtocol != null && 
                !string.IsNullOrWhiteSpace(CurrentFileName) ) {
                        DoWrite();
            }
        }

        #endregion        
    }
}
