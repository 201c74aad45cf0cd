/*
 * Base for file reader services: subclasses implement Read and set the current file name, protocol
 * and unit config, whose protected setters leave outside callers read access only.
 */
namespace Obbera.BusinessObjects.Measurement.Services
{
	using Interfaces;
	using Interfaces.Services;
	using Obbera.Library.Measurement;
	using Obbera.DataAccess.Interfaces;

	public abstract class ProtocolFileReaderService : IProtocolReaderService
	{
		#region Implementation of IProtocolReaderService

		public abstract IProtocol Read();

		public string CurrentFileName { get; protected set; }
		public IProtocol CurrentProtocol { get; protected set; }
		public IUnitConfig CurrentUnitConfig { get; protected set; }

        #endregion
    }
}
