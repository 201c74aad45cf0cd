/*
 * Edits the four printer texts stored on a device, which are three lines and a footer, and writes
 * them back on Apply. When the tab is shown while connected, the texts are read once per
 * connection on a thread-pool thread; _dataRead blocks repeated reads until the next disconnect.
 * Every text setter checks printability and throws on failure, keeping one validity flag per line.
 * Apply refuses to write while any flag is false. A command fills the four lines from the owner
 * data in the database configuration.
 */
namespace Obbera.Modules.Instrument.TabPagesConfiguration
{
    #region usings

    using System;
    using System.ComponentModel.Composition;
    using System.Threading;
    using System.Windows.Input;
    using Obbera.Base;
    using Obbera.DataAccess.Interfaces;
    using Obbera.DB;
    using ElnoRex.Interfaces;
    using Obbera.Modules.Instrument.Interfaces;
    using Obbera.Modules.Interfaces;
    using Common.Logging;

    #endregion

    [Export(typeof(IConfigurationViewModel))]
    [ExportMetadata("ID", "PrinterTexts")]
    [ExportMetadata("RequiredInterfaces", new Type[] { typeof(IPrinterTexts) })]
    public sealed class PrinterTextsViewModel : BaseConfigurationViewModel
    {
        #region Logging

        // Only the Line1 setter logs through this.
        private static readonly ILog Log = LogManager.GetCurrentClassLogger();

        #endregion

        #region Constructor

        public PrinterTextsViewModel()
            : base(ResourceHandler.GetResourceManager())
        {

            _maxLengthPrintLine = 0;
            _isThisViewDirty = false;

            ObberaTabItem = new GalteDor.ObberaTabItem { Header = localize["Tab.PrintText.Text"] };

            PrinterTexts view = new PrinterTexts();
            view.DataContext = this;
            this.ObberaTabItem.Content = view;

            CreateCommandProperties();

            // AdornerText and InfoText are base-class texts set from localized resources.
            AdornerText = localize["Info.ReadingData.Text"];
            InfoText = localize["Info.PrintText.Text"];

        }

        #endregion

        #region overrides

        // Kept for OwnerData, which builds its Config from it, so it must be set before the
        // owner-data command runs.
        public override IDatabase Database
        {
            set
            {
                _database = value;
            }

        }

        public override IDevice Device
        {
            get { return _printerTexts as IDevice; }
            set { _printerTexts = (IPrinterTexts)value; }
        }

        // A disconnect clears _dataRead so the texts are read again after the next connect; a
        // connect reads only when this tab is selected.
        public override bool Connected
        {
            set
            {
                _connected = value;
                if (value == false)
                {
                    _dataRead = false;
                    return;
                }

                if (ObberaTabItem.IsSelected == true)
                {
                    ReadActualData();
                }
            }
        }

        // Runs each time this tab is selected, but ReadActualData returns early once this
        // connection has already been read.
        public override int SelectedIndex
        {
            set
            {
                if (value == ObberaTabItem.TabIndex)
                {
                    ReadActualData();
                }
            }
        }

        // Runs on a thread-pool thread. ReadingData stays true throughout, so the text setters
        // skip OnValuesChanged. ReadingData is cleared on every exit path.
        [STAThread]
        private void ReadDataThread(Object o)
        {
            try
            {
                if (_printerTexts.GetPrintTextNumber() != 4)                // Line1, Line2, Line3 , Footer
                {
                    ReadingData = false;
                    return;
                }
                // All flags start true so a line is marked invalid only when its own read fails. A
                // read failure or an unprintable device text thrown by the setter affects only
                // that line, and Apply then refuses to write.
                _line1Valid = _line2Valid = _line3Valid = _footerValid = true;

                try
                {
                    Line1 = _printerTexts.GetPrintText(0);
                }
                catch { _line1Valid = false; }
                try
                {
                    Line2 = _printerTexts.GetPrintText(1);
                }
                catch { _line2Valid = false; }
                try
                {
                    Line3 = _printerTexts.GetPrintText(2);
                }
                catch { _line3Valid = false; }
                try
                {
                    Footer = _printerTexts.GetPrintText(3);
                }
                catch { _footerValid = false; }

                // Until this succeeds MaxLengthPrintLine stays 0.
                MaxLengthPrintLine = _printerTexts.MaxPrintTextLength;

                // The line setters above marked the view dirty; values just read from the device
                // are not pending changes.
                _isThisViewDirty = false;
            }
            catch
            {
                ReadingData = false;
                return;
            }

            ReadingData = false;
        }

        // Returns early when disconnected, already read during this connection, or currently
        // reading.
        private void ReadActualData()
        {
            if (_connected == false)
            {
                return;
            }

            if (_dataRead == true)
            {
                return;       // as long as my tab is not dirty
            }

            if (ReadingData == true)
            {
                return;
            }

            ReadingData = true;

            // The lines are emptied before the background read so older texts are not shown.
            // Setting them marks the view dirty, but no OnValuesChanged is raised because
            // ReadingData is already true.
            Line1 = string.Empty;
            Line2 = string.Empty;
            Line3 = string.Empty;
            Footer = string.Empty;

            // Set before the work is queued, so a failed read is retried only after a reconnect.
            _dataRead = true;

            ThreadPool.QueueUserWorkItem(ReadDataThread, null);     // sometimes the device is too slow for reading, so we need to do it a background thread
        }
        #endregion

        #region bindings

        // An unprintable value throws with a localized message before it is stored, so the old
        // text stays and the line is marked invalid. An accepted value marks the view dirty and
        // the line valid. OnValuesChanged is raised only outside a background read.
        public string? Line1
        {
            get => _line1;
            set
            {
                var x = Obbera.Base.CharsetChecker.IsPrintableWithObberaPrinters(value);
                if (!x)
                {
                    _line1Valid = false;
                    throw new Exception(localize["Label.NotPrintableCharacters.Text"]);
                }

                _line1 = value; OnPropertyChanged("Line1");
                if (_readingData == false)
                {
                    OnValuesChanged();
                }
                Log.Info("Line1 " + _line1);
                _isThisViewDirty = true;
                _line1Valid = true;
            }
        }

        // Same validation and dirty handling as Line1, without logging.
        public string? Line2
        {
            get => _line2;
            set
            {
                var x = Obbera.Base.CharsetChecker.IsPrintableWithObberaPrinters(value);
                if (!x)
                {
                    _line2Valid = false;
                    throw new Exception(localize["Label.NotPrintableCharacters.Text"]);
                }

                _line2 = value; OnPropertyChanged("Line2");
                if (_readingData == false)
                {
                    OnValuesChanged();
                }
                _isThisViewDirty = true;
                _line2Valid = true;
            }
        }

        // Same validation and dirty handling as Line1, without logging.
        public string? Line3
        {
            get => _line3;
            set
            {
                var x = Obbera.Base.CharsetChecker.IsPrintableWithObberaPrinters(value);
                if (!x)
                {
                    _line3Valid = false;
                    throw new Exception(localize["Label.NotPrintableCharacters.Text"]);
                }

                _line3 = value; OnPropertyChanged("Line3");
                if (_readingData == false)
                {
                    OnValuesChanged();
                }
                _isThisViewDirty = true;
                _line3Valid = true;
            }
        }

        // Same validation and dirty handling as Line1, without logging.
        public string? Footer
        {
            get => _footer;
            set
            {
                var x = Obbera.Base.CharsetChecker.IsPrintableWithObberaPrinters(value);
                if (!x)
                {
                    _footerValid = false;
                    throw new Exception(localize["Label.NotPrintableCharacters.Text"]);
                }

                _footer = value; OnPropertyChanged("Footer");
                if (_readingData == false)
                {
                    OnValuesChanged();
                }
                _isThisViewDirty = true;
                _footerValid = true;
            }
        }

        public int MaxLengthPrintLine
        {
            get => _maxLengthPrintLine;
            set
            {
                _maxLengthPrintLine = value; OnPropertyChanged("MaxLengthPrintLine");
            }
        }

        // The text setters read the same _readingData field to decide whether to raise
        // OnValuesChanged.
        public bool ReadingData
        {
            get => _readingData;
            set
            {
                _readingData = value; OnPropertyChanged("ReadingData");
            }
        }

        public ICommand OwnerDataCmd
        {
            get => _ownerDataCmd;
            set { _ownerDataCmd = value; OnPropertyChanged("OwnerDataCmd"); }
        }
        #endregion

        #region Commands

        // The values go through the text setters, so each one is checked and marks the view dirty.
        // An unprintable value throws out of the command, leaving any lines already set changed
        // and the remaining ones untouched.
        private void OwnerData()
        {
            Config config = new Config(_database);
            Line1 = config.OwnerCompany;
            Line2 = config.OwnerStreet;
            Line3 = config.OwnerCity;
            Footer = config.OwnerHomepage;
        }

        private void CreateCommandProperties()
        {
            _ownerDataCmd = new RelayCommand(
                (a) =>
                {
                    this.OwnerData();
                });
        }

        #endregion

        #region private functions
        // Returns true at once when nothing changed. Any invalid line shows error 24001 and
        // returns false with the view still dirty. The texts are written in order 0 to 3. A
        // DeviceException stops at the failing text, leaving earlier ones written, shows error
        // 24017 and keeps the view dirty so Apply can run again. Other exception types are not
        // caught here.
        public override bool Apply()
        {
            if (_isThisViewDirty == false)
            {
                return true;
            }

            var success = true;
            if (_line1Valid == false || _line2Valid == false || _line3Valid == false || _footerValid == false)
            {
                ErrorBox.ShowError(localize.ResourceManager, 24001);
                return false;
            }

            try
            {
                _printerTexts.SetPrintText(0, Line1);
                _printerTexts.SetPrintText(1, Line2);
                _printerTexts.SetPrintText(2, Line3);
                _printerTexts.SetPrintText(3, Footer);
            }
            catch (ElnoRex.DeviceException e)
            {
                success = false;
                ErrorBox.ShowError(localize.ResourceManager, 24017, e.Message);
            }
            _isThisViewDirty = !success;
            return success;
        }
        #endregion

        #region fields
        IDatabase? _database;
        private bool _connected;
        private IPrinterTexts? _printerTexts;
        private bool _isThisViewDirty;
        // These flags start false, so Apply refuses to write until each line has been read or set
        // successfully.
        private bool _line1Valid;
        private bool _line2Valid;
        private bool _line3Valid;
        private bool _footerValid;
        private bool _dataRead;

        private string? _line1;
        private string? _line2;
        private string? _line3;
        private string? _footer;
        private int _maxLengthPrintLine;
        private bool _readingData;
        private ICommand? _ownerDataCmd;

        #endregion
    }
}
