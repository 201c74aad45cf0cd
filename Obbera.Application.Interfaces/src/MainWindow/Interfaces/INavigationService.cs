using Obbera.Modules.Interfaces;

namespace Obbera.Application.MainWindow.Interfaces
	{
	/// <summary>
	///  Navigation des Modules zu einem zuvor angebenen Module.
	/// </summary>
	public interface INavigationService
		{
		/// <summary>
		/// Navigates to.
		/// </summary>
		/// <param name="modulIndex">Index of the modul.</param>
		/// <param name="argument">The argument.</param>
		void NavigateTo(ModulIndex modulIndex, object argument=null);
		}
	}
