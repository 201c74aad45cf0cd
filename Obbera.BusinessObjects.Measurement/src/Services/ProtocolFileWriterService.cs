/*
 * Base for file writer services: subclasses implement Write and set the current file name and
 * protocol through protected setters.
 */
namespace Obbera.BusinessObjects.Measurement.Services
{
	using Interfaces;
	using Interfaces.Services;
	using Obbera.Library.Measurement;

	public abstract class ProtocolFileWriterService : IProtocolWriterService
	{
		#region Implementation of IProtocolWriterService

		public abstract void Write();

		public string CurrentFileName { get; protected set; }

		public IProtocol CurrentProtocol{ get; protected set;}	

		#endregion
    }
}
