/*
 * Shows and edits the instrument's emissivity table in a configuration tab, and moves that table
 * between the device, XML files and a grid. The MEF export registers it under the ID
 * EmissivityTableSoldalin for devices that offer ISoldalinEmissivityTable. Setting Device caches
 * that interface and copies its table into EmissivityTableDataContext.Emissivities, the one
 * collection the grid is bound to. Reading from the device or a file refills that same collection,
 * and writing to the device or a file converts its rows back into device entries. A separate
 * customer emissivity value is edited through EmissivityCustomerSetting and written on command,
 * either directly or from the selected grid row.
 */
namespace Obbera.Modules.Instrument.Soldalin.ConfigurationPages
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel.Composition;
    using System.IO;
    using System.Linq;
    using System.Windows.Input;

    using Microsoft.Win32;

    using Obbera.Base;
    using ElnoRex.Interfaces;
    using ElnoRex.Soldalin;
    using ElnoRex.Soldalin.Emissivity;
    using Obbera.Modules.Instrument.Interfaces;
    using Obbera.Modules.Instrument.Soldalin.ViewModels;

    using GalteDor;

    [ExportMetadata("RequiredInterfaces", new[] { typeof(ISoldalinEmissivityTable) })]
    [ExportMetadata("ID", "EmissivityTableSoldalin")]
    [Export(typeof(IConfigurationViewModel))]
    public class EmissivityTableSoldalinViewModel : BaseConfigurationViewModel
    {
        // Dialog filter with a single entry that shows only .xml files.
        private const string EmissivityFilter = "Emissivity|*.xml";
        // Relative to the common documents folder; InitializeFileDialog creates it if missing and
        // offers it as a shortcut in both the open and the save dialog.
        private const string EmissivityPath = @"Obbera\easyKlima\T835\Emissivity";
        private IDevice device;
        // Same object as device when it implements the table interface, otherwise null; the table
        // read and write commands call through this reference.
        private ISoldalinEmissivityTable soldalinEmissivityTable;
        // Set when EmissivityCustomerSetting actually changes the device value, and cleared just
        // before that value is written; it enables WriteEmissivityIntoDeviceCommand.
        private bool emissivityCustomerSettingChanged;
        private string emissivityTableSource;
        private EmissivityTableViewModel emissivityTableDataContext;
        // -1 means no grid row is selected, which disables WriteSelectedIntoDeviceCommand.
        private int selectedDgIndex = -1;
        private ICommand readFromDeviceCommand;
        private ICommand writeEmissivityIntoDeviceCommand;
        private ICommand writeSelectedIntoDeviceCommand;
        private ICommand writeToDeviceCommand;
        private ICommand readFromFileCommand;
        private ICommand writeToFileCommand;

        // Builds the tab view, binds its grid to a new, empty row collection and sets the source
        // label to the device table.
        public EmissivityTableSoldalinViewModel()
            : base(ResourceHandler.GetResourceManager())
        {
            this.ObberaTabItem = new ObberaTabItem { Header = this.localize["Tab.Emissivity.Text"] };
            this.EmissivityTableDataContext = new EmissivityTableViewModel();

            // The view's DataContext is this view model, so its bindings resolve against the
            // properties below.
            var emissivityTable = new EmissivityTableSoldalin { DataContext = this };
            InitializeEmissivityDataGrid(emissivityTable);

            this.ObberaTabItem.Content = emissivityTable;
        }

        // This overload builds no tab, row view model or grid binding, so
        // EmissivityTableDataContext stays null and SetEmissivitiesIntoEmissivityTableDataContext
        // returns without effect.
        public EmissivityTableSoldalinViewModel(string name, object obj)
            : base(name, obj)
        {
            this.emissivityTableSource = this.localize["Label.Emissivity.TableDevice"];
        }

        public override IDevice Device
        {
            get
            {
                return this.device;
            }

            set
            {
                // Reassigning the same device does nothing, so the grid isn't refilled and its
                // edits are kept.
                if (!Equals(this.device, value))
                {
                    this.device = value;
                    // as yields null for a device without the table interface; the grid then keeps
                    // whatever rows it already had.
                    this.soldalinEmissivityTable = value as ISoldalinEmissivityTable;
                    this.OnPropertyChanged(() => this.Device);

                    if (this.soldalinEmissivityTable != null)
                    {
                        this.SetEmissivitiesIntoEmissivityTableDataContext(this.soldalinEmissivityTable.EmissivityTable);
                    }
                }
            }
        }

        public float EmissivityCustomerSetting
        {
            get
            {
                // Only the concrete Soldalin device carries this value; for any other device, or
                // none, the getter yields 0 and the setter does nothing.
                var soldalin = this.Device as ElnoRex.Soldalin.Soldalin;

                if (soldalin != null)
                {
                    return soldalin.EmissivityCustomerSetting;
                }

                return 0;
            }

            set
            {
                var soldalin = this.Device as ElnoRex.Soldalin.Soldalin;

                // Changes of 0.001 or less are ignored: with 0.950 stored, setting 0.9505 leaves
                // the device value, the notification and the change flag untouched.
                if (soldalin != null && Math.Abs(soldalin.EmissivityCustomerSetting - value) > 0.001)
                {
                    soldalin.EmissivityCustomerSetting = value;
                    this.OnPropertyChanged(() => this.EmissivityCustomerSetting);
                    // Arms WriteEmissivityIntoDeviceCommand, which calls
                    // WriteEmissivityCustomerSettingIntoDevice.
                    this.emissivityCustomerSettingChanged = true;
                }
            }
        }

        public string EmissivityTableSource
        {
            get
            {
                return this.emissivityTableSource;
            }

            // Private setter; only the read commands change it, naming where the shown table came
            // from.
            private set
            {
                if (this.emissivityTableSource != value)
                {
                    this.emissivityTableSource = value;
                    this.OnPropertyChanged(() => this.EmissivityTableSource);
                }
            }
        }

        public EmissivityTableViewModel EmissivityTableDataContext
        {
            get
            {
                return this.emissivityTableDataContext;
            }

            set
            {
                // Replacing this object does not rebind the grid, whose ItemsSource was set once
                // to the old collection; refills go through the existing Emissivities collection
                // instead.
                if (this.emissivityTableDataContext != value)
                {
                    this.emissivityTableDataContext = value;
                    this.OnPropertyChanged(() => this.EmissivityTableDataContext);
                }
            }
        }

        public int SelectedDgIndex
        {
            get
            {
                return this.selectedDgIndex;
            }

            set
            {
                if (this.SelectedDgIndex != value)
                {
                    this.selectedDgIndex = value;
                    this.OnPropertyChanged(() => this.SelectedDgIndex);
                }
            }
        }

        // Each command is created on first access and then reused, so bindings always get the same
        // instance.
        public ICommand ReadFromDeviceCommand
        {
            get
            {
                return this.readFromDeviceCommand
                     ?? (this.readFromDeviceCommand = new RelayCommand(this.ReadFromDeviceCommandExecute, this.ReadFromDeviceCommandCanExecute));
            }
        }

        public ICommand WriteEmissivityIntoDeviceCommand
        {
            get
            {
                return this.writeEmissivityIntoDeviceCommand
                     ?? (this.writeEmissivityIntoDeviceCommand =
                        new RelayCommand(this.WriteEmissivityIntoDeviceCommandExecute, this.WriteEmissivityIntoDeviceCommandCanExecute));
            }
        }

        public ICommand WriteSelectedIntoDeviceCommand
        {
            get
            {
                return this.writeSelectedIntoDeviceCommand
                     ?? (this.writeSelectedIntoDeviceCommand =
                        new RelayCommand(this.WriteSelectedIntoDeviceCommandExecute, this.WriteSelectedIntoDeviceCommandCanExecute));
            }
        }

        public ICommand WriteToDeviceCommand
        {
            get
            {
                return this.writeToDeviceCommand
                     ?? (this.writeToDeviceCommand = new RelayCommand(this.WriteToDeviceCommandExecute, this.WriteToDeviceCommandCanExecute));
            }
        }

        public ICommand ReadFromFileCommand
        {
            get
            {
                return this.readFromFileCommand ?? (this.readFromFileCommand = new RelayCommand(this.ReadFromFileCommandExecute, this.ReadFromFileCommandCanExecute));
            }
        }

        public ICommand WriteToFileCommand
        {
            get
            {
                return this.writeToFileCommand ?? (this.writeToFileCommand = new RelayCommand(this.WriteToFileCommandExecute, this.WriteToFileCommandCanExecute));
            }
        }

        private void InitializeEmissivityDataGrid(EmissivityTableSoldalin emissivityTable)
        {
            // The grid gets this exact collection as ItemsSource, so later updates must change its
            // contents rather than replace it.
            emissivityTable.emissivityGrid.ItemsSource = this.EmissivityTableDataContext.Emissivities;
            // Expects the grid to define at least two columns: material name first, then value.
            emissivityTable.emissivityGrid.Columns[0].Header = this.EmissivityTableDataContext.MaterialHeader;
            emissivityTable.emissivityGrid.Columns[1].Header = this.EmissivityTableDataContext.ValueHeader;
            // Writes the field directly, so no PropertyChanged is raised for the label.
            this.emissivityTableSource = this.localize["Label.Emissivity.TableDevice"];
        }

        private bool ReadFromDeviceCommandCanExecute(object param)
        {
            return this.Device != null && this.Device.IsConnected;
        }

        private void ReadFromDeviceCommandExecute(object param)
        {
            // Without the table interface the command does nothing.
            if (this.soldalinEmissivityTable != null)
            {
                // Reads into the device object first; the grid is then refilled from its
                // EmissivityTable, which discards any unsent grid edits.
                this.soldalinEmissivityTable.ReadEmissivityTableFromDevice();

                this.SetEmissivitiesIntoEmissivityTableDataContext(this.soldalinEmissivityTable.EmissivityTable);

                this.EmissivityTableSource = this.localize["Label.Emissivity.TableDevice"];
            }
        }

        private bool WriteEmissivityIntoDeviceCommandCanExecute(object param)
        {
            // Needs an unsent change made through EmissivityCustomerSetting.
            return this.Device != null && this.Device.IsConnected && this.emissivityCustomerSettingChanged;
        }

        private void WriteEmissivityIntoDeviceCommandExecute(object param)
        {
            // Cleared before the cast, so the command disables itself even when the device isn't a
            // Soldalin and nothing is written.
            this.emissivityCustomerSettingChanged = false;

            var soldalin = this.Device as ElnoRex.Soldalin.Soldalin;

            if (soldalin != null)
            {
                soldalin.WriteEmissivityCustomerSettingIntoDevice();
            }
        }

        private bool WriteSelectedIntoDeviceCommandCanExecute(object param)
        {
            // !(index < 0) means a grid row is selected.
            return this.Device != null && this.Device.IsConnected && !(this.SelectedDgIndex < 0);
        }

        private void WriteSelectedIntoDeviceCommandExecute(object param)
        {
            // Only the row's value is used; its material name isn't written.
            var selectedEmissivity = this.EmissivityTableDataContext.Emissivities[this.selectedDgIndex].EmissivityValue;
            // Goes through the property, so a value within 0.001 of the current one is not stored,
            // yet the write below still runs.
            this.EmissivityCustomerSetting = selectedEmissivity;
            // Called directly, bypassing WriteEmissivityIntoDeviceCommandCanExecute, so the
            // device's current customer value is written whether or not it changed.
            this.WriteEmissivityIntoDeviceCommandExecute(param);
        }

        private bool WriteToDeviceCommandCanExecute(object param)
        {
            // Enabled while connected and the grid holds at most 20 rows; with 21 rows the command
            // is disabled.
            return this.Device != null && this.Device.IsConnected 
                && this.EmissivityTableDataContext.Emissivities.Count >= 0
                && !(this.EmissivityTableDataContext.Emissivities.Count > 20);
        }  
        
        private void WriteToDeviceCommandExecute(object param)
        {
            // Rows are converted in grid order and replace the device object's table before it is
            // written.
            var tableToWrite = this.CreateSoldalinEmissivityTableFromEmissivities(this.EmissivityTableDataContext.Emissivities);
            this.soldalinEmissivityTable.EmissivityTable = tableToWrite;
            this.soldalinEmissivityTable.WriteEmissivityTableIntoDevice();
        }

        private bool ReadFromFileCommandCanExecute(object param)
        {
            // Reading a file needs no device connection.
            return true;
        }

        private void ReadFromFileCommandExecute(object param)
        {
            // CheckFileExists makes the dialog refuse names of files that don't exist.
            var openFileDialog = new OpenFileDialog
            {
                CheckFileExists = true,
                Multiselect = false
            };

            this.InitializeFileDialog(openFileDialog);
            var filename = this.ShowFileDialogAndRetrieveFilename(openFileDialog);

            // An empty name means the dialog was cancelled or closed.
            if (string.IsNullOrWhiteSpace(filename))
            {
                return;
            }

            // The file is parsed through the device's table object; the grid shows its entries,
            // but the device is unchanged until WriteToDeviceCommand runs.
            var emissivityTableFromXml = this.soldalinEmissivityTable.OpenEmissivityTableFromXml(filename);
            this.SetEmissivitiesIntoEmissivityTableDataContext(emissivityTableFromXml);

            // The localized label is a format string that takes the file name without its folder,
            // so a path ending in table.xml puts table.xml in the label.
            var tableFileSource = string.Format(this.localize["Label.Emissivity.TableFile"], Path.GetFileName(filename));
            this.EmissivityTableSource = tableFileSource;
        }

        private bool WriteToFileCommandCanExecute(object param)
        {
            // Only the row count matters; no device connection is needed.
            return this.EmissivityTableDataContext.Emissivities.Count > 0;
        }

        private void WriteToFileCommandExecute(object param)
        {
            var saveFileDialog = new SaveFileDialog();
            this.InitializeFileDialog(saveFileDialog);

            var filename = this.ShowFileDialogAndRetrieveFilename(saveFileDialog);

            if (string.IsNullOrWhiteSpace(filename))
            {
                return;
            }

            // Saves the grid's current rows, including edits not yet sent to the device.
            var emissivityTable = this.CreateSoldalinEmissivityTableFromEmissivities(this.EmissivityTableDataContext.Emissivities);
            this.soldalinEmissivityTable.SaveEmissivityTableToXml(filename, emissivityTable);
        }

        // Maps each grid row to a device table entry with the same name and value, keeping the
        // order; an empty grid gives an empty collection.
        private ObservableCollection<ISoldalinEmissivity> CreateSoldalinEmissivityTableFromEmissivities(IEnumerable<Obbera.Modules.Instrument.Soldalin.Models.Emissivity> emissivities)
        {
            var soldalinEmissivityTable = new ObservableCollection<ISoldalinEmissivity>();

            foreach (var emissivity in emissivities)
            {
                var entry = new T835EmissivityTableEntry
                    {
                        Name = emissivity.MaterialName,
                        Emissivity = emissivity.EmissivityValue
                    };
                soldalinEmissivityTable.Add(entry);
            }

            return soldalinEmissivityTable;
        }

        // Shared setup for both the open and the save dialog.
        private void InitializeFileDialog(FileDialog fileDialog)
        {
            fileDialog.CheckPathExists = true;

            var commonDocumentsPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
            var emissivityFilesPath = Path.Combine(commonDocumentsPath, EmissivityPath);
            // Creating the folder first keeps the custom place pointing at a path that exists.
            if (!Directory.Exists(emissivityFilesPath))
            {
                Directory.CreateDirectory(emissivityFilesPath);
            }

            var defaultPath = new FileDialogCustomPlace(emissivityFilesPath);
            fileDialog.CustomPlaces.Add(defaultPath);

            fileDialog.Filter = EmissivityFilter;
        }

        // Refills the bound collection in place, so the grid follows the change.
        private void SetEmissivitiesIntoEmissivityTableDataContext(IEnumerable<ISoldalinEmissivity> emissivityTable)
        {
            // Without a collection nothing is bound, so the method returns before clearing.
            if (this.EmissivityTableDataContext == null || this.EmissivityTableDataContext.Emissivities == null)
            {
                return;
            }

            // Clearing first means a null table leaves the grid empty rather than showing stale
            // rows.
            this.EmissivityTableDataContext.Emissivities.Clear();

            if (emissivityTable == null)
            {
                return;
            }

            foreach (var emissivity in
                emissivityTable.Select(soldalinEmissivity => new Obbera.Modules.Instrument.Soldalin.Models.Emissivity
                    {
                        MaterialName = soldalinEmissivity.Name,
                        EmissivityValue = soldalinEmissivity.Emissivity
                    }))
            {
                this.EmissivityTableDataContext.Emissivities.Add(emissivity);
            }
        }

        // ShowDialog returns a nullable bool; null and false both yield an empty string, which
        // callers treat as a cancel.
        private string ShowFileDialogAndRetrieveFilename(FileDialog fileDialog)
        {
            var dialogResult = fileDialog.ShowDialog();
            var saveAccepted = dialogResult.HasValue && dialogResult.Value;

            return !saveAccepted ? string.Empty : fileDialog.FileName;
        }
    }
}
