/*
 * Edits the footer text, print options, logo path and owner data of a device that implements both
 * IPrinterTextsVellevia and IBasicInfosVellevia, shown as a configuration tab. Connecting or
 * selecting the tab queues ReadDataThread on the thread pool. It copies device values into
 * bindable properties while _dataRead is true, so those assignments skip OnValuesChanged. Setting
 * Database fills the logo path from Config. Two commands either fill owner fields from Config or
 * pick a logo file. Apply validates the footer and logo, writes everything to the device and saves
 * print settings and owner data separately.
 */
using System;
using System.Linq;
using System.ComponentModel.Composition;

using Common.Logging;

using System.Windows;
using System.IO;
using System.Windows.Media;
using System.Windows.Resources;
using System.Windows.Input;
using Obbera.Base;

using GalteDor;
using System.Threading;

using Obbera.DataAccess.Interfaces;
using Obbera.DB;
using ElnoRex.Interfaces;
using ElnoRex;
using Obbera.Modules.Instrument.Interfaces;
using System.Drawing;

using Drawing = System.Drawing;
using System.Windows.Forms;
using Obbera.Base;
using System.Windows.Controls;

namespace Obbera.Modules.Instrument.TabPagesConfiguration
{
	[Export(typeof(IConfigurationViewModel))]
	[ExportMetadata("ID", "PrinterTextsVellevia")]
	[ExportMetadata("RequiredInterfaces", new Type[] { typeof(IPrinterTextsVellevia), typeof(IBasicInfosVellevia) })]
	public sealed class PrinterTextsVelleviaViewModel : BaseConfigurationViewModel
	{
		private IDatabase _database;
		private bool _connected;
		private IPrinterTextsVellevia _printerTexts;
		private bool _isThisViewDirty = false;
		// False until a footer is read or entered successfully; Apply refuses to write while it is
		// false.
		private bool _footerValid = false;
		// True from queueing a read until it ends; it stops a second read from being queued and
		// makes setters skip OnValuesChanged.
		private bool _dataRead;
		private bool _MeasurePointInfo;
		private bool _MeasureSiteInfo;
		private string _footerText;
		private int _maxLengthPrintLine;
		private ICommand _ownerDataCmd;
		private bool _AdjustmentData;
		private ImageSource _LogoSource;
		private string _LogoFile;
		private Bitmap _bitmapLogo
		{
			get;
			set;
		}

		private bool _Chart;
		private bool _Parameter;
		private bool _Scaling;
		private bool _ProbeConfiguration;
		private string _OwnerName;
		private string _OwnerCompany;
		private string _OwnerStreet;
		private string _OwnerPlz;
		private string _OwnerCity;
		private string _OwnerPhone;
		private string _OwnerFax;
		private string _OwnerMobile;
		private string _OwnerEmail;
		private string _OwnerHomepage;
		private ICommand _buttonLogoFileCmd;
		private static readonly ILog Log = LogManager.GetCurrentClassLogger();

		public PrinterTextsVelleviaViewModel()
			: base(ResourceHandler.GetResourceManager())
		{
			IsThisViewDirty = false;
			ObberaTabItem = new ObberaTabItem
			{
				Header = localize["Tab.PrintText.Text"]
			};

			PrinterTextsVellevia printTextsVelleviaView = new PrinterTextsVellevia
			{
				DataContext = this
			};

			ObberaTabItem.Content = printTextsVelleviaView;
			CreateCommandProperties();

			AdornerText = localize["Info.ReadingData.Text"];
			InfoText = localize["Info.PrintText.Text"];
		}

		// The LogoFile setter marks the view dirty, so dirty is reset afterwards and the default
		// logo alone does not count as an edit.
		public override IDatabase Database
		{
			set
			{
				_database = value;
				Config config = new Config(_database);
				LogoFile = config.DefaultPrinterLogoVellevia;

				IsThisViewDirty = false;
			}
		}

		public override IDevice Device
		{
			get
			{
				return _printerTexts as IDevice;
			}
			set
			{
				// The explicit cast throws InvalidCastException for a device without
				// IPrinterTextsVellevia.
				_printerTexts = (IPrinterTextsVellevia)value;
			}
		}

		// Views the same device object through IBasicInfosVellevia; the as cast yields null when
		// it is not implemented.
		private IBasicInfosVellevia BasicInfos
		{
			get
			{
				return _printerTexts as IBasicInfosVellevia;
			}
			set
			{
				_printerTexts = (IPrinterTextsVellevia)value;
			}
		}

		public override bool Connected
		{
			set 
			{ 
				_connected = value; 
				// Clearing _dataRead on disconnect keeps ReadActualData from being blocked after a
				// reconnect.
				if (value == false) { _dataRead = false; return; }
				if (ObberaTabItem.IsSelected) ReadActualData();
			}
		}

		public override int SelectedIndex
		{
			set 
			{ 
				if (value == ObberaTabItem.TabIndex) ReadActualData(); 
			}
		}

		// Runs on a pool thread. Data is copied only when the device reports exactly one print
		// text line; with any other count nothing changes and the properties keep earlier values.
		private void ReadDataThread(object o)
		{
			int nolines;
			try
			{
					nolines = _printerTexts.GetPrintTextNumber();

					if (nolines == 1)
					{
						try
						{
							// A failed or non-printable footer only marks it invalid; the
							// remaining fields are still read.
							FooterText = _printerTexts.GetPrintText(0);
							_footerValid = true;
						}
						catch { _footerValid = false; }

						MaxLengthPrintLine = _printerTexts.MaxPrintTextLength;

						MeasurePointInfo = _printerTexts.MeasurePointInfo;
						MeasureSiteInfo = _printerTexts.MeasureSiteInfo;
						AdjustmentData = _printerTexts.AdjustmentData;
						Chart = _printerTexts.Logo;
						Parameter = _printerTexts.Parameter;
						Scaling = _printerTexts.Scaling;
						ProbeConfiguration = _printerTexts.ProbeConfiguration;
						// Owner setters reject non-printable text by throwing, which jumps to the
						// catch below, logs the error and skips the fields after it, leaving the
						// view dirty.
						OwnerCity = BasicInfos.OwnerCity;
						OwnerCompany = BasicInfos.OwnerCompany;
						OwnerEmail = BasicInfos.OwnerEmail;
						OwnerFax = BasicInfos.OwnerFax;
						OwnerHomepage = BasicInfos.OwnerHomepage;
						OwnerMobile = BasicInfos.OwnerMobile;
						OwnerName = BasicInfos.OwnerName;
						OwnerPhone = BasicInfos.OwnerPhone;
						OwnerPlz = BasicInfos.OwnerPlz;
						OwnerStreet = BasicInfos.OwnerStreet;
						// Reset last because every setter above set it.
						IsThisViewDirty = false;
					}
				}
				catch (Exception err)
				{
					Log.ErrorFormat("Error reading Printertexts from dev_rw.bin: {0}, {1}, {2}", err.GetType().ToString(), err.Message, err.StackTrace);
				}
				finally
				{	
					// Runs on success, failure or a line count other than 1, so later reads and
					// OnValuesChanged calls are re-enabled.
					_dataRead = false;
				}
		}

		// _dataRead is set before queueing, so a second call made before the worker starts is
		// dropped.
		private void ReadActualData()
		{
			if (!_connected) { return; }
			if (_dataRead) { return; }
			_dataRead = true;
			ThreadPool.QueueUserWorkItem (new WaitCallback(ReadDataThread), null);
		}

		// MeasurePointInfo      => Infos zur Messstelle
		public bool MeasurePointInfo
		{
			set 
			{
				// The same pattern is used for every option and logo setter below: PropertyChanged
				// always, OnValuesChanged only outside a device read, and dirty always.
				_MeasurePointInfo = value;
				OnPropertyChanged("MeasurePointInfo");
				if (!_dataRead) { OnValuesChanged (); }
				IsThisViewDirty = true;
			}
			get { return _MeasurePointInfo; }
		}

		// MeasureSiteInfo       => Infos zum Messpunkt
		public bool MeasureSiteInfo
		{
			set
			{
				_MeasureSiteInfo = value;
				OnPropertyChanged("MeasureSiteInfo");
				if (!_dataRead) { OnValuesChanged (); }
				IsThisViewDirty = true;
			}
			get { return _MeasureSiteInfo; }
		}

		// Footer
		public string FooterText 
		{
			get
			{
				return _footerText;
			}
			set
			{
				// Checked before storing, so rejected text never replaces the field and Apply
				// reports NotPrintableCharacters until valid text is entered.
				if (!CharsetChecker.IsPrintableWithObberaPrinters(value))
				{
					_footerValid = false;
					throw new Exception(localize["Label.NotPrintableCharacters.Text"]);
				}
                
                _footerText = value;
				OnPropertyChanged("FooterText");
				if (!_dataRead) { OnValuesChanged(); }
				IsThisViewDirty = true;
				_footerValid = true;
			}
		}

		// Maximale Laenge einer Zeile
		public int MaxLengthPrintLine
		{
			set
			{
				// Device-provided limit; it neither marks the view dirty nor is written by Apply.
				_maxLengthPrintLine = value;
				OnPropertyChanged("MaxLengthPrintLine");
			}
			get
			{
				return _maxLengthPrintLine;
			}
		}

		public ICommand OwnerDataCmd
		{
			get { return _ownerDataCmd; }

			set 
			{ 
				_ownerDataCmd = value;
				OnPropertyChanged("OwnerDataCmd");
			}
		}

		// Copies owner fields from Config into the properties; OwnerName and OwnerPlz are not
		// copied and keep their current values. A non-printable value throws and stops the
		// remaining assignments.
		private void OwnerData()
		{
			Config config = new Config(_database);
			OwnerCity = config.OwnerCity;
			OwnerCompany = config.OwnerCompany;
			OwnerEmail = config.OwnerEmail;
			OwnerFax = config.OwnerFax;
			OwnerHomepage = config.OwnerHomepage;
			OwnerMobile = config.OwnerMobile;
			OwnerPhone = config.OwnerPhone;
			OwnerStreet = config.OwnerStreet;
		}

		private void CreateCommandProperties()
		{
			// Both commands ignore their parameter. The fields are set directly, so no
			// PropertyChanged is raised for them.
			_ownerDataCmd = new RelayCommand((a) => OwnerData());
			_buttonLogoFileCmd = new RelayCommand((a) => ButtonLogoFile());
		}

		// AdjustmentData        => Infos zum Einstellwert
		public bool AdjustmentData
		{
			get { return _AdjustmentData; } 
			set 
			{
				_AdjustmentData = value;
				OnPropertyChanged("AdjustmentData");

				if (!_dataRead) { OnValuesChanged(); }
				IsThisViewDirty = true;
			}
		}

		public ImageSource LogoSource
		{
			get
			{
				return _LogoSource;
			}
			private set
			{
				_LogoSource = value;
				OnPropertyChanged("LogoSource");
				if (!_dataRead) { OnValuesChanged(); }
				IsThisViewDirty = true;
			}
		}

		public string LogoFile  
		{
			get
			{
				return _LogoFile;
			}
			set
			{
				// No validation here; Apply checks existence and extension.
				_LogoFile = value;
				OnPropertyChanged("LogoFile");
				if (!_dataRead) { OnValuesChanged(); }
				IsThisViewDirty = true;
			}
		}
		
		public bool Chart
		{
			get { return _Chart; } 
			set 
			{ 
				_Chart = value;
				OnPropertyChanged("Chart");
				if (!_dataRead) { OnValuesChanged(); }
				IsThisViewDirty = true;
			}
		}
		
		public bool Parameter
		{
			get { return _Parameter; } 
			set 
			{
				_Parameter = value;
				OnPropertyChanged("Parameter");
				if (!_dataRead) { OnValuesChanged(); }
				IsThisViewDirty = true;
			}
		}
		
		public bool Scaling
		{ 
			get { return _Scaling; } 
			set 
			{ 
				_Scaling = value;
				OnPropertyChanged("Scaling");
				if (!_dataRead) {OnValuesChanged (); }
				IsThisViewDirty = true;
			}
		}

		public bool ProbeConfiguration
		{
			get { return _ProbeConfiguration; } 
			set 
			{
				_ProbeConfiguration = value;
				OnPropertyChanged("ProbeConfiguration");
				if (!_dataRead) { OnValuesChanged(); }
				IsThisViewDirty = true;
			}
		}

		public string OwnerName
		{
			set
			{
				// An unchanged value returns before the charset check and before any events or
				// dirty marking. The other owner setters follow the same scheme.
				if (value == _OwnerName) return;

				// A rejected value is not stored, so Apply later writes the last accepted one.
				if (!CharsetChecker.IsPrintableWithObberaPrinters(value))
					throw new Exception(localize["Label.NotPrintableCharacters.Text"]);

				_OwnerName = value;
				OnPropertyChanged("OwnerName");
				if (!_dataRead) { OnValuesChanged(); }
				IsThisViewDirty = true;
			}
			get { return _OwnerName; }
		}

		public string OwnerCompany
		{
			set
			{
				if (value == _OwnerCompany) return;

				if (!CharsetChecker.IsPrintableWithObberaPrinters(value))
					throw new Exception(localize["Label.NotPrintableCharacters.Text"]);

				_OwnerCompany = value;
				OnPropertyChanged("OwnerCompany");
				if (!_dataRead) { OnValuesChanged(); }
				IsThisViewDirty = true;
			}
			get { return _OwnerCompany; }
		}

		public string OwnerStreet
		{
			set
			{
				if (value == _OwnerStreet) return;

				if (!CharsetChecker.IsPrintableWithObberaPrinters(value))
					throw new Exception(localize["Label.NotPrintableCharacters.Text"]);

				_OwnerStreet = value;
				OnPropertyChanged("OwnerStreet");
				if (!_dataRead) { OnValuesChanged(); }
				IsThisViewDirty = true;
			}
			get { return _OwnerStreet; }
		}

		public string OwnerPlz
		{
			set
			{
				if (value == _OwnerPlz) return;

				if (!CharsetChecker.IsPrintableWithObberaPrinters(value))
					throw new Exception(localize["Label.NotPrintableCharacters.Text"]);

				_OwnerPlz = value;
				OnPropertyChanged("OwnerPlz");
				if (!_dataRead) { OnValuesChanged(); }
				IsThisViewDirty = true;
			}
			get { return _OwnerPlz; }
		}

		public string OwnerCity
		{
			set
			{
				if (value == _OwnerCity) return;

				if (!CharsetChecker.IsPrintableWithObberaPrinters(value))
					throw new Exception(localize["Label.NotPrintableCharacters.Text"]);

				_OwnerCity = value;
				OnPropertyChanged("OwnerCity");
				if (!_dataRead) { OnValuesChanged(); }
				IsThisViewDirty = true;
			}
			get { return _OwnerCity; }
		}

		public string OwnerPhone
		{
			set
			{
				if (value == _OwnerPhone) return;

				if (!CharsetChecker.IsPrintableWithObberaPrinters(value))
					throw new Exception(localize["Label.NotPrintableCharacters.Text"]);

				_OwnerPhone = value;
				OnPropertyChanged("OwnerPhone");
				if (!_dataRead) { OnValuesChanged(); }
				IsThisViewDirty = true;
			}
			get { return _OwnerPhone; }
		}

		public string OwnerFax
		{
			set
			{
				if (value == _OwnerFax) return;

				if (!CharsetChecker.IsPrintableWithObberaPrinters(value))
					throw new Exception(localize["Label.NotPrintableCharacters.Text"]);

				_OwnerFax = value;
				OnPropertyChanged("OwnerFax");
				if (!_dataRead) { OnValuesChanged(); }
				IsThisViewDirty = true;
			}
			get { return _OwnerFax; }
		}

		public string OwnerMobile
		{
			set
			{
				if (value == _OwnerMobile) return;

				if (!CharsetChecker.IsPrintableWithObberaPrinters(value))
					throw new Exception(localize["Label.NotPrintableCharacters.Text"]);

				_OwnerMobile = value;
				OnPropertyChanged("OwnerMobile");
				if (!_dataRead) { OnValuesChanged(); }
				IsThisViewDirty = true;
			}
			get { return _OwnerMobile; }
		}

		public string OwnerEmail
		{
			set
			{
				if (value == _OwnerEmail) return;

				if (!CharsetChecker.IsPrintableWithObberaPrinters(value))
					throw new Exception(localize["Label.NotPrintableCharacters.Text"]);

				_OwnerEmail = value;
				OnPropertyChanged("OwnerEmail");
				if (!_dataRead) { OnValuesChanged(); }
				IsThisViewDirty = true;
			}

			get { return _OwnerEmail; }
		}

		public string OwnerHomepage
		{
			set
			{
				if (value == _OwnerHomepage) return;

				if (!CharsetChecker.IsPrintableWithObberaPrinters(value))
					throw new Exception(localize["Label.NotPrintableCharacters.Text"]);

				_OwnerHomepage = value;
				OnPropertyChanged("OwnerHomepage");
				if (!_dataRead) { OnValuesChanged(); }
				IsThisViewDirty = true;
			}

			get { return _OwnerHomepage; }
		}

		public int OwnerNameMaxLength
		{
			// Read from the device on every access with no caching, so the view gets the device's
			// current field limits.
			get { return BasicInfos.OwnerNameMaxLength; }
		}

		public int OwnerCompanyMaxLength
		{
			get { return BasicInfos.OwnerCompanyMaxLength; }
		}

		public int OwnerStreetMaxLength
		{
			get { return BasicInfos.OwnerStreetMaxLength; }
		}

		public int OwnerPlzMaxLength
		{
			get { return BasicInfos.OwnerPlzMaxLength; }
		}

		public int OwnerCityMaxLength
		{
			get { return BasicInfos.OwnerCityMaxLength; }
		}

		public int OwnerPhoneMaxLength
		{
			get { return BasicInfos.OwnerPhoneMaxLength; }
		}

		public int OwnerFaxMaxLength
		{
			get { return BasicInfos.OwnerFaxMaxLength; }
		}

		public int OwnerMobileMaxLength
		{
			get { return BasicInfos.OwnerMobileMaxLength; }
		}

		public int OwnerEmailMaxLength
		{
			get { return BasicInfos.OwnerEmailMaxLength; }
		}

		public int OwnerHomepageMaxLength
		{
			get { return BasicInfos.OwnerHomepageMaxLength; }
		}

		public bool IsRealDevice
		{
			// True unless the device type is obsator.
			get { return Device.DeviceType != DeviceType.obsator; }
		}

		public override bool Apply()
		{
			if (!IsThisViewDirty)
				return true;

			bool result = true;

			// Fehler: Fusszeile ungueltig
			if (!_footerValid)
			{
				ErrorBox.ShowError(localize.ResourceManager, (int)ErrorNumbers.NotPrintableCharacters);
				return false;
			}

			// An empty path means no logo and passes. Otherwise the file must exist and end in
			// ".bin" ignoring case, e.g. "logo.BIN" passes and "logo.png" fails.
			if (!String.IsNullOrEmpty(LogoFile) && !File.Exists(LogoFile))
			{
				ErrorBox.ShowError(localize.ResourceManager, (int)ErrorNumbers.CannotLoadLogoFile);
				return false;
			}

			if (!String.IsNullOrEmpty(LogoFile))
			{
				string extension = Path.GetExtension(LogoFile).ToLower();
				if (extension != ".bin")
				{ 
					ErrorBox.ShowError(localize.ResourceManager, (int)ErrorNumbers.CannotLoadLogoFile);
					return false;
				}
			}

			try
			{
				_printerTexts.MeasurePointInfo = MeasurePointInfo;
				_printerTexts.MeasureSiteInfo = MeasureSiteInfo;
				_printerTexts.AdjustmentData = AdjustmentData;
				_printerTexts.Logo = Chart;
				_printerTexts.LogoFile = LogoFile;
				_printerTexts.Parameter = Parameter;
				_printerTexts.Scaling = Scaling;
				_printerTexts.ProbeConfiguration = ProbeConfiguration;
				_printerTexts.SetPrintText(0, FooterText);
				// Print settings are saved before owner data is written, so a DeviceException in
				// the owner part leaves them already saved. Only DeviceException is caught; other
				// exceptions propagate.
				_printerTexts.SavePrintSettings();

				BasicInfos.OwnerCity = OwnerCity;
				BasicInfos.OwnerCompany = OwnerCompany;
				BasicInfos.OwnerEmail = OwnerEmail;
				BasicInfos.OwnerFax = OwnerFax;
				BasicInfos.OwnerHomepage = OwnerHomepage;
				BasicInfos.OwnerMobile = OwnerMobile;
				BasicInfos.OwnerName = OwnerName;
				BasicInfos.OwnerPhone = OwnerPhone;
				BasicInfos.OwnerPlz = OwnerPlz;
				BasicInfos.OwnerStreet = OwnerStreet;
				BasicInfos.SaveDeviceOwner();
			}
			catch (DeviceException err)
			{
				result = false;
				ErrorBox.ShowError(localize.ResourceManager, (int)ErrorNumbers.CannotWriteDataToDevice, err.Message);
			}

			// Dirty is cleared only when both saves completed.
			if (result) IsThisViewDirty = false;
			return result;
		}

		private bool IsThisViewDirty
		{
			get
			{
				return _isThisViewDirty;
			}
			set
			{
				_isThisViewDirty = value;
			}
		}

		public ICommand ButtonLogoFileCmd
		{
			get { return _buttonLogoFileCmd; }
			set 
			{ 
				_buttonLogoFileCmd = value;
				OnPropertyChanged("ButtonLogoFileCmd");
			}
		}

		private void ButtonLogoFile()
		{
			// The dialog starts at the current logo path and offers *.bin or all files, but Apply
			// accepts only .bin. A false result (cancel) leaves everything unchanged.
			Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();

			openFileDialog.CheckFileExists = true;
			openFileDialog.FileName = _LogoFile;
			openFileDialog.Filter = Localize.GetText(localize.ResourceManager, "Images") + "|*.bin|" + Localize.GetText(localize.ResourceManager, "AllFiles") + "|*.*";

			// OpenFileDialog modal anzeigen usw.
			var res = openFileDialog.ShowDialog();
			if (res == false) { return; }
			try
			{
				LogoFile = openFileDialog.FileName;
				// Raised here even when a device read is running, which the LogoFile setter alone
				// would skip.
				OnValuesChanged();
			}
			catch {}
		}

		private bool CanExportClipboard(object parameter)
		{
			return true;
		}
	}
}
