/*
 * Defines a license view model contract with a dialog kind, remaining days, an OK command and four
 * license text fields.
 */
using Solrolin.Framework.WPF.ViewModels;
using Solrolin.Framework.WPF.Commands;
using System.ComponentModel;
using System.Windows.Input;

namespace Obbera.Application.MainWindow.Interfaces
	{
	public enum LicenseType	{New, Update, Expired, Welcome};

	public interface ILicenseViewModel : IViewModel, INotifyPropertyChanged, IDataErrorInfo, ICommandSink
		{
		/// <summary>
		/// Write-only; the kind can be set but not read back through this interface.
		/// </summary>
		LicenseType LicenseType {set;}
		int DaysRemaining {get; set;}

		ICommand OK {get; set;}

		string LicenseOne {get; set;}
		string LicenseTwo {get; set;}
		string LicenseThree {get; set;}
		string LicenseFour {get; set;}
		}
	}
