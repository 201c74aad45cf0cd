/*
 * Declares the license kinds and the license view model, which takes a database and license type
 * and exposes remaining days, four license strings and an OK command.
 */
using System.ComponentModel;
using Systecs.Framework.WPF.ViewModels;
using Systecs.Framework.WPF.Commands;
using System.Windows.Input;
using Obbera.DataAccess.Interfaces;

namespace Obbera.Application.MainWindow.Interfaces
{

	#region enum LicenseType

	public enum LicenseType
	{
		New,
		Update,
		Expired
	}

	#endregion

	public interface ILicenseViewModel: IViewModel, ICommandSink,  INotifyPropertyChanged,IDataErrorInfo 
	{
		IDatabase Database { set; }

		/// <summary>
		/// Write-only, like Database: the view model receives it, but callers cannot read it back.
		/// </summary>
		LicenseType LicenseType { set; }
		int DaysRemaining { get; set; }

		ICommand OK { get; set; }
		string LicenseOne { get; set; }
		string LicenseTwo { get; set; }
		string LicenseThree { get; set; }
		string LicenseFour { get; set; }
	}
}
