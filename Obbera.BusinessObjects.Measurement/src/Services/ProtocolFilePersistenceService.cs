/*
 * Defines the abstract base for file persistence services, which leaves Read and Save to
 * subclasses, and offers a shared Null service for callers that need one that does nothing.
 */
using Obbera.BusinessObjects.Measurement.Interfaces;

namespace Obbera.BusinessObjects.Measurement.Services
{
    using Interfaces.Services;
    using Library.Measurement;
    using DataAccess.Interfaces;

    public abstract class ProtocolFilePersistenceService : IProtocolPersistenceService
    {
        /// <summary>
        /// Shared service that does nothing: Read ignores all its arguments and returns a new empty
        /// Protocol rather than the one passed in, and Save writes nothing.
        /// </summary>
        public static readonly IProtocolPersistenceService Null = new ProtocolNullPersistenceService();

        #region ProtocolNullPersistenceService

        private class ProtocolNullPersistenceService : IProtocolPersistenceService
        {
            #region Implementation of IProtocolPersistenceService

            public IProtocol Read(IProtocol protocolToReadInto, string fileToReadFrom, IUnitConfig unitConfig)
            {
                return new Protocol();
            }

            public void Save(IProtocol protocolToSave, string fileToSaveInto)
            {
            }

            #endregion
        }

        #endregion

        #region Implementation of IProtocolPersistenceService

        public abstract IProtocol Read(IProtocol protocolToReadInto, string fileToReadFrom, IUnitConfig unitConfig);
        public abstract void Save(IProtocol protocolToSave, string fileToSaveInto);

        #endregion
    }
}
