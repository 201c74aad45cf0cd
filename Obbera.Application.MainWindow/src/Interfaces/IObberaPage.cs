using System.Windows.Controls;
using System.Windows.Media;
using Obbera.Modul;
using Obbera.DataAccess.Interfaces;
using System.Collections.Generic;

namespace Obbera.Application.MainWindow.Interfaces
{
	/// <summary>
	/// Describes the interface of an page, which can be invoked from the surface.
	/// Same as a modul just for surface.
	/// </summary>
	public interface IObberaPage
	{
		#region ModulLinking
		event LinkModul LinkModul;
		#endregion


		IArchiveExplorer ArchiveExplorer{ set; }
		int GetIndex();
		string PreviewHeader { get; }
		string PreviewText { get; }
		ImageSource PreviewImage { get; }
		bool IsChildModul();
		bool IsEnabled();

		#region ModulState

		event ModulState ModulState;

		#endregion

		#region Activation

		string GetCategory();
		string GetName();

		ImageSource GetImageSource();
		void ActivateWPF(Frame frame, IDatabase database, object parameter = null);
		void IsActivated();
		bool Deactivate();
		#endregion

		#region Form
		void AllAvailableModuls(List<ModulInfo> arrayModuls);

		#endregion
	}
}
