/*
 * Reads and saves protocols by handing each call to a persistence service chosen from the file's
 * extension. Services must first be registered through Add under the keys the extension switch
 * looks up. The extensions .ARG and .VI2 resolve to the service under "480", and .XML resolves to
 * the one under "835".
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.BusinessObjects.Measurement.Interfaces.Services;
using Obbera.DataAccess.Interfaces;

namespace Obbera.BusinessObjects.Measurement.EasyClimate
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "After legacy migration, there are some existing classes still have high coupling issues. Will clean up and refine these classes later.")]
    public sealed class ProtocolReaderWriter : IProtocolReaderWriter
    {
        /// <summary>
        /// Dictionary.Add throws ArgumentException on a duplicate key, so each key can be
        /// registered only once.
        /// </summary>
        public void Add(string key, IProtocolPersistenceService protocolPersistenceService)
        {
            readerWriterList.Add(key, protocolPersistenceService);
        }

        public IProtocol ReadProtocolFromFile(IProtocol protocol, IUnitConfig config, string fileName)
        {
            var persistenceService = FetchProtocolPersistenceService(fileName);

            var newProtocol = persistenceService.Read(protocol, fileName, config);

            return newProtocol;
        }

        public void SaveProtocolIntoFile(IProtocol protocol, string fileName)
        {
            var persistenceService = FetchProtocolPersistenceService(fileName);

            persistenceService.Save(protocol, fileName);
        }

        private IProtocolPersistenceService FetchProtocolPersistenceService(string fileName)
        {
            var fileExtension = System.IO.Path.GetExtension(fileName);
            // Upper-casing makes matching case-insensitive, so "run.vi2" gives ".VI2" and resolves
            // to "480". A missing or blank extension becomes empty and matches no case.
            var ext = !string.IsNullOrWhiteSpace(fileExtension) ? fileExtension.ToUpperInvariant() : string.Empty;

            switch (ext)
            {
                case ".ARG":
                case ".VI2":
                    // The indexer throws KeyNotFoundException if no service was registered under
                    // this key.
                    return readerWriterList["480"];
                case ".XML":
                    return readerWriterList["835"];
            }

            // Any extension other than the three listed yields null.
            return null;
        }

        private readonly Dictionary<string, IProtocolPersistenceService> readerWriterList = new Dictionary<string, IProtocolPersistenceService>();
    }
}
