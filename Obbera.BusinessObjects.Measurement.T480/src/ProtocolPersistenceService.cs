/*
 * Picks a protocol reader from the file extension and always saves through the .arg writer. Read
 * creates a new Protocol when none is supplied and compares extensions in lower case, so ".VI2" is
 * treated like ".vi2".
 */
namespace Obbera.BusinessObjects.Measurement.T480.Services
{
    using System;
    using System.IO;
    using Interfaces.Services;
    using Library.Measurement;
    using Measurement.Services;
    using Obbera.BusinessObjects.Measurement.Interfaces;
    using Obbera.BusinessObjects.Measurement.Services;
    using Obbera.DataAccess.Interfaces;

    public sealed class ProtocolPersistenceService : ProtocolFilePersistenceService
    {
        public override IProtocol Read(IProtocol protocolToReadInto, string fileToReadFrom, IUnitConfig config)
        {
            IProtocol protocol = protocolToReadInto == null ? new Protocol() : protocolToReadInto;
            string extension = Path.GetExtension(fileToReadFrom).ToLower();

            switch (extension)
            {
                case ".vi2":
                    // The using block disposes the vi2 reader as soon as its Read returns.
                    using (var vi2Reader = new ProtocolReaderVi2(protocol, fileToReadFrom))
                    {
                        protocol = vi2Reader.Read();
                    }
                    break;
                // ".arg" and every other extension fall through to the .arg reader.
                case ".arg":
                default:
                    IProtocolReaderService readerService = new ProtocolReaderService(protocolToReadInto, fileToReadFrom, config);
                    protocol = readerService.Read();
                    break;
            }
            return protocol;

        }

        public override void Save(IProtocol protocolToSave, string fileToSaveInto)
        {
            // Save ignores the target extension, so even a ".vi2" path is written in the .arg
            // format.
            IProtocolWriterService writerService = new ProtocolWriterService(protocolToSave, fileToSaveInto);

            writerService.Write();

        }
    }
}
