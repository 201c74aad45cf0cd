/*
 * Shows two lists on a configuration tab. One is a catalogue built from 129-byte refrigerant
 * records that the local database stores as hex text; the other is the list read from the
 * connected instrument. When the tab is visible and connected, FillAllList rebuilds the catalogue
 * synchronously and starts a background read of the device buffer. The completion handler parses
 * that buffer and matches each device entry against the catalogue by display name. The commands
 * edit the instrument list and mark it dirty. Apply then rebuilds a binary buffer from the
 * catalogue records named by each item's Tag and writes it to the device.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Common.Logging;
using Microsoft.Win32;
using Obbera.Base;
using Obbera.BusinessObjects.Refrigerants;
using Obbera.DataAccess.Interfaces;
using ElnoRex.Interfaces;
using Obbera.Modules.Instrument.Interfaces;

namespace Obbera.Modules.Instrument.TabPagesConfiguration
{
    /// <summary>
    /// The metadata names IRefrigerants as the required device interface, and the Device setter
    /// casts the device to it, so every device call in this class goes through that interface.
    /// </summary>
    [Export(typeof(IConfigurationViewModel))]
    [ExportMetadata("ID", "Refrigerants")]
    [ExportMetadata("RequiredInterfaces", new[] { typeof(IRefrigerants) })]
    public sealed class RefrigerantsViewModel : ConfigurationViewModel
    {
        private static readonly ILog Log = LogManager.GetCurrentClassLogger();
        private IDatabase _database;
        private bool _connected;
        private IRefrigerants _refrigerants;
        // Upper limit for the instrument list. FillAllList sets it and the add commands check it.
        private int _maxCapacityDevice;
        private bool _isAmmoniakAllowed;
        private bool _isAdmin;
        // Set by every list edit and briefly forced by the completion handler; Apply writes
        // nothing while it is false.
        private bool _isDirty;
        // Raw device buffer: a 16-bit record count, a 16-bit record size, then the records. It is
        // written on the worker thread and read in the completion handler.
        private byte[] _refrigerantsData;
        private BackgroundWorker _workerReadRefrigerants;
        // Catalogue entries. Each Tag is the record index within its database block plus the block
        // offset (0, 1000 or 2000), which Apply decodes to find the record again.
        private ObservableCollection<ListBoxItem> _allRefrigerants;
        private int _selectedIndexAll;
        // Entries to write, in write order. Each is a copy of a catalogue item and carries that
        // item's Tag.
        private ObservableCollection<ListBoxItem> _instrumentRefrigerants;
        private int _selectedIndexInstrument;
        private ICommand _addOneCmd;
        private ICommand _addAllCmd;
        private ICommand _deleteOneCmd;
        private ICommand _deleteAllCmd;
        private ICommand _lineUpCmd;
        private bool _isLineUpPossible;
        private ICommand _lineDownCmd;
        private bool _isLineDownPossible;
        private ICommand _updateRefrigerantsCmd;
        private bool _readingData;

        // Builds the tab and view with this instance as data context, wires the background reader
        // and creates the commands; no device access happens here.
        public RefrigerantsViewModel()
            : base(ResourceHandler.GetResourceManager())
        {
            _maxCapacityDevice = 0;
            _isAmmoniakAllowed = false;
            _isDirty = false;
            _refrigerantsData = null;

            ObberaTabItem = new GalteDor.ObberaTabItem
            {
                Header = localize["Tab.Refrigerant.Text"]
            };

            AdornerText = localize["Info.ReadingData.Text"];
            AllRefrigerants = new ObservableCollection<ListBoxItem>();
            InstrumentRefrigerants = new ObservableCollection<ListBoxItem>();
            var refrigerantsView = new Refrigerants { DataContext = this };
            ObberaTabItem.Content = refrigerantsView;
            _workerReadRefrigerants = new BackgroundWorker();
            _workerReadRefrigerants.WorkerReportsProgress = false;
            _workerReadRefrigerants.WorkerSupportsCancellation = false;
            _workerReadRefrigerants.DoWork += WorkerReadRefrigerantsDoWork;
            _workerReadRefrigerants.RunWorkerCompleted += WorkerReadRefrigerantsCompleted;
            CreateCommandProperties();
        }

        public override IDatabase Database
        {
            set
            {
                _database = value;
                var dbConfig = new DB.Config(_database);
                // Admin mode depends on whether the owner e-mail in the database config contains a
                // fixed domain fragment. It changes the capacity, adds the common block to the
                // catalogue and stops Apply from prepending common records.
                _isAdmin = dbConfig.OwnerEmail.Contains("@obbera.");
            }
        }

        public override IDevice Device
        {
            get { return (IDevice) _refrigerants; }
            set { _refrigerants = (IRefrigerants) value; }
        }

        public override bool Connected
        {
            set
            {
                _connected = value;

                // Disconnecting only records the state; the lists stay as they are until the next
                // FillAllList, which clears them and stops early.
                if (value == false)
                {
                    return;
                }

                // A reload happens here only if the tab is already visible; otherwise it happens
                // when SelectedIndex reports this tab.
                if (ObberaTabItem.IsSelected)
                {
                    FillAllList();
                    _isDirty = false;
                }
            }
        }

        public override int SelectedIndex
        {
            set
            {
                // Every selection of this tab rebuilds both lists from the database and the
                // device.
                if (value == ObberaTabItem.TabIndex)
                {
                    FillAllList();
                }
            }
        }

        // The catalogue must be complete before the read finishes, because the completion handler
        // looks each device entry up in it. RunWorkerAsync throws if the worker is still busy, so
        // a new read is started only when none is running.
        private void FillAllList()
        {
            AllRefrigerants.Clear();
            InstrumentRefrigerants.Clear();

            if (!_connected)
            {
                return;
            }

            ReadingData = true;

            try
            {
                // One slot is held back because Apply prepends the first common record for
                // non-admin users; if reading the limit throws, 20 is assumed, leaving 19.
                _maxCapacityDevice = _refrigerants.NumberOfAllowedRefrigerants - 1;
            }
            catch
            {
                _maxCapacityDevice = 19;
            }

            if (_refrigerants.IsH2OUsed())
            {
                // A second slot is held back for the second common record that Apply adds when H2O
                // is used; e.g. a limit of 25 with H2O leaves 23 user entries.
                _maxCapacityDevice--;
            }

            _isAmmoniakAllowed = _refrigerants.IsAmmoniakAllowed();

            // The "#" placeholder receives the reduced capacity; the admin override below comes
            // after this text is built.
            InfoText = localize["Info.RefrigerantsList.Text"] + Environment.NewLine +
                       Environment.NewLine +
                       localize["Info.MaxRefrigerants.Text"].Replace("#", _maxCapacityDevice.ToString()) +
                       Environment.NewLine + Environment.NewLine + localize["Info.UpdateRefrigerants.Text"];

            var dbConfig = new DB.Config(_database);
            string valueBytes;

            if (_isAdmin)
            {
                // Admins get the full device limit and can also pick from the common block, whose
                // items get Tags from 2000 upward.
                _maxCapacityDevice = _refrigerants.NumberOfAllowedRefrigerants;
                valueBytes = dbConfig.getValueLongMachine("Refrigerants.Common", string.Empty);
                FillBlock(valueBytes, 2000);
            }

            string refrigerants1 = dbConfig.getValueLongMachine("Refrigerants.Ref1", string.Empty);
            string refrigerants2 = dbConfig.getValueLongMachine("Refrigerants.Ref2", string.Empty);
            // Block 1 is always listed with Tags from 0. Block 2 is listed only when the device
            // allows ammonia, with Tags from 1000.
            FillBlock(refrigerants1, 0);

            if (_isAmmoniakAllowed)
            {
                FillBlock(refrigerants2, 1000);
            }

            if (!_workerReadRefrigerants.IsBusy)
            {
                _workerReadRefrigerants.RunWorkerAsync();
            }
        }

        // Runs on a worker thread and only fetches the raw buffer. Parsing happens in the
        // completed handler, which the UI thread raises, so it can change the bound collections.
        private void WorkerReadRefrigerantsDoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                _refrigerantsData = _refrigerants.Refrigerants;
            }
            catch (Exception)
            {
                _refrigerantsData = null;
                ErrorBox.ShowError(localize.ResourceManager, 24013);
            }
        }

        private void WorkerReadRefrigerantsCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ReadingData = false;

            // A missing buffer, or one too short to hold the 4-byte header, is ignored.
            if (_refrigerantsData == null)
            {
                return;
            }

            if (_refrigerantsData.Length < 4)
            {
                return;
            }

            // BitConverter reads in host byte order; on the usual little-endian host this matches
            // the low-byte-first header that Apply writes.
            int nmbr = BitConverter.ToInt16(_refrigerantsData, 0);
            int structSize = BitConverter.ToInt16(_refrigerantsData, 2);

            // The record size must be 129 and the length must match exactly; e.g. 3 records need
            // 3*129+4 = 391 bytes.
            if (structSize != 129 || nmbr*structSize + 4 != _refrigerantsData.Length)
            {
                ErrorBox.ShowError(localize.ResourceManager, 24013);
                return;
            }

            bool osRefrigerantExists = false;

            for (int i = 0; i < nmbr; i++)
            {
                int numOfSubstance = 10;
                int numOfRefName = 10;

                // The downward scan leaves the index of the first zero byte, so each name is the
                // bytes before its terminator, or all 10 bytes if none is zero. The substance
                // starts at record offset 0 and the reference name at offset 10; e.g. "R404A"
                // followed by zero gives length 5.
                for (int j = 9; j >= 0; j--)
                {
                    if (_refrigerantsData[129*i + j + 4] == 0)
                    {
                        numOfSubstance = j;
                    }

                    if (_refrigerantsData[129*i + j + 14] == 0)
                    {
                        numOfRefName = j;
                    }
                }

                var substanceData = new byte[numOfSubstance];
                var refNameData = new byte[numOfRefName];

                for (int j = 0; j < numOfSubstance; j++)
                {
                    substanceData[j] = _refrigerantsData[129*i + j + 4];
                }

                for (int j = 0; j < numOfRefName; j++)
                {
                    refNameData[j] = _refrigerantsData[129*i + j + 14];
                }

                Encoding enc = Encoding.ASCII;
                string strSubstance = enc.GetString(substanceData);
                string strRefName = enc.GetString(refNameData);

                // Records whether an R718 entry is on the device; if none is, the rewrite below
                // runs.
                if (strSubstance == "R718" || strRefName == "R718")
                {
                    osRefrigerantExists = true;
                }
                string strName = strSubstance;

                // A differing reference name is shown first with the substance in brackets, e.g.
                // "XYZ (R404A)", unless the reference name starts or ends with T.
                if (strSubstance != strRefName && !(strRefName.StartsWith("T") || strRefName.EndsWith("T")))
                {
                    strName = strRefName + " (" + strName + ")";
                }

                // Only device entries found in the catalogue, by full display name or bare
                // reference name, are shown. The copy keeps the catalogue Tag so Apply can find
                // the record, and the catalogue item is greyed out; unmatched device entries are
                // dropped.
                for (int j = 0; j < AllRefrigerants.Count; j++)
                {
                    if (strName == (string) AllRefrigerants[j].Content || strRefName == (string) AllRefrigerants[j].Content)
                    {
                        var lbi = new ListBoxItem();
                        lbi.Content = strName;
                        lbi.Tag = AllRefrigerants[j].Tag;
                        InstrumentRefrigerants.Add(lbi);
                        AllRefrigerants[j].IsEnabled = false;
                        break;
                    }
                }
            }

            if (!osRefrigerantExists)
            {
                // For non-admins a device without R718 is rewritten at once. After the message,
                // dirty is forced so Apply writes the current list with the common records
                // prepended, then it is cleared again.
                if (!_isAdmin)
                {
                    ErrorBox.ShowError(localize.ResourceManager, 24020);
                    _isDirty = true;
                    Apply();
                    _isDirty = false;
                }
            }
        }

        // Parses a block of space-separated hex bytes into catalogue items. A partial record at
        // the end is ignored, e.g. 300 bytes give two items. byte.Parse throws on any non-hex
        // token, including the empty tokens that doubled spaces produce.
        private void FillBlock(string strBytes, int iOffset)
        {
            strBytes = strBytes.Trim();

            if (strBytes.Length == 0)
            {
                return;
            }

            string[] astrBytes = strBytes.Split(' ');
            var abyRefrigerants = new byte[astrBytes.Length];

            for (int i = 0; i < astrBytes.Length; i++)
            {
                abyRefrigerants[i] = byte.Parse(astrBytes[i], System.Globalization.NumberStyles.HexNumber);
            }

            for (int i = 0; i < (astrBytes.Length/129); i++)
            {
                int iLengthSubstance = 10;
                int iLengthRefName = 10;

                // Same layout as the device records: substance in bytes 0–9, reference name in
                // bytes 10–19, each ending at its first zero byte.
                for (int j = 9; j >= 0; j--)
                {
                    if (abyRefrigerants[129*i + j] == 0)
                    {
                        iLengthSubstance = j;
                    }

                    if (abyRefrigerants[129*i + j + 10] == 0)
                    {
                        iLengthRefName = j;
                    }
                }

                var substanceData = new byte[iLengthSubstance];
                var refNameData = new byte[iLengthRefName];

                for (int j = 0; j < iLengthSubstance; j++)
                {
                    substanceData[j] = abyRefrigerants[129*i + j];
                }

                for (int j = 0; j < iLengthRefName; j++)
                {
                    refNameData[j] = abyRefrigerants[129*i + j + 10];
                }

                Encoding enc = Encoding.ASCII;
                string strSubstance = enc.GetString(substanceData);
                string strRefName = enc.GetString(refNameData);
                var item = new ListBoxItem();
                string strName = strSubstance;

                // This check matches the completion handler and accepts a leading or a trailing T.
                if (strSubstance != strRefName && !(strRefName.StartsWith("T") || strRefName.EndsWith("T")))
                {
                    strName = strRefName + " (" + strName + ")";
                }
                item.Content = strName;
                item.IsEnabled = true;
                // The block offset keeps the three blocks apart while each holds fewer than 1000
                // records; e.g. the third record of block 2 gets 1002.
                item.Tag = i + iOffset;
                AllRefrigerants.Add(item);
            }
        }

        // Every list edit passes through here, which is what makes Apply write at all.
        private void OnOrderChanged()
        {
            _isDirty = true;
            OnValuesChanged();
        }

        // Returns true without writing when nothing changed, and false when disconnected or when
        // the device write throws. For non-admins the buffer holds the first common record, then
        // the second if H2O is used, then every instrument item in list order. E.g. a non-admin
        // with H2O and 5 items gets count 7 and 7*129+4 = 907 bytes.
        public override bool Apply()
        {
            if (!_isDirty)
            {
                return true;
            }

            if (!_connected)
            {
                return false;
            }

            bool h2oRequiered = _refrigerants.IsH2OUsed();
            int count = InstrumentRefrigerants.Count;

            if (!_isAdmin)
            {
                count++;
            }

            if (h2oRequiered && !_isAdmin)
            {
                count++;
            }

            var abyRefrigerants = new byte[count*129 + 4];
            // The count goes low byte first and the record size 129 fills the next two bytes, the
            // same header the read path checks.
            abyRefrigerants[0] = (byte) (count & 0xff);
            abyRefrigerants[1] = (byte) (count >> 8);
            abyRefrigerants[2] = (byte) 129;
            abyRefrigerants[3] = (byte) 0;
            int offset = 4;
            // The blocks are read again here, so every Tag must still point at the same record as
            // when the lists were built; UpdateRefrigerants reloads the lists after changing them.
            var dbConfig = new DB.Config(_database);
            string valueBytes = dbConfig.getValueLongMachine("Refrigerants.Common", string.Empty);
            string refrigerants1 = dbConfig.getValueLongMachine("Refrigerants.Ref1", string.Empty);
            string refrigerants2 = dbConfig.getValueLongMachine("Refrigerants.Ref2", string.Empty);

            if (!_isAdmin)
            {
                AddOneRefrigerant(valueBytes, 0, abyRefrigerants, offset);
                offset += 129;
            }

            if (h2oRequiered && !_isAdmin)
            {
                AddOneRefrigerant(valueBytes, 1, abyRefrigerants, offset);
                offset += 129;
            }

            for (int i = 0; i < InstrumentRefrigerants.Count; i++)
            {
                // The Tag range picks the block: below 1000 block 1, below 2000 block 2, otherwise
                // the common block; e.g. 1002 becomes record 2 of block 2. A negative Tag falls
                // back to the first common record.
                int iNumber = (int) InstrumentRefrigerants[i].Tag;

                if (iNumber >= 0)
                {
                    if (iNumber < 1000)
                    {
                        AddOneRefrigerant(refrigerants1, iNumber, abyRefrigerants, offset);
                    }
                    else if (iNumber < 2000)
                    {
                        AddOneRefrigerant(refrigerants2, iNumber - 1000, abyRefrigerants, offset);
                    }
                    else
                    {
                        AddOneRefrigerant(valueBytes, iNumber - 2000, abyRefrigerants, offset);
                    }
                }
                else
                {
                    AddOneRefrigerant(valueBytes, 0, abyRefrigerants, offset);
                }

                offset += 129;
            }

            try
            {
                _refrigerants.Refrigerants = abyRefrigerants;
                return true;
            }
            catch
            {
                return false;
            }
        }

        // Decodes the whole hex block again for every call and copies the 129 bytes of record
        // iNumber to iPos. The block must hold at least iNumber+1 records, or the indexing throws
        // IndexOutOfRangeException.
        private void AddOneRefrigerant(string strBytes, int iNumber, byte[] byRef, int iPos)
        {
            string[] astrBytes = strBytes.Trim().Split(' ');
            var abyRefrigerants = new byte[astrBytes.Length];

            for (int i = 0; i < astrBytes.Length; i++)
            {
                abyRefrigerants[i] = byte.Parse(astrBytes[i], System.Globalization.NumberStyles.HexNumber);
            }

            for (int i = 0; i < 129; i++)
            {
                byRef[iPos + i] = abyRefrigerants[iNumber*129 + i];
            }
        }

        public ObservableCollection<ListBoxItem> AllRefrigerants
        {
            get { return _allRefrigerants; }
            set
            {
                _allRefrigerants = value;
                OnPropertyChanged("AllRefrigerants");
            }
        }

        public int SelectedIndexAll
        {
            get { return _selectedIndexAll; }
            set
            {
                _selectedIndexAll = value;
                OnPropertyChanged("SelectedIndexAll");
            }
        }

        public ObservableCollection<ListBoxItem> InstrumentRefrigerants
        {
            get { return _instrumentRefrigerants; }
            set
            {
                _instrumentRefrigerants = value;
                OnPropertyChanged("InstrumentRefrigerants");
            }
        }

        public int SelectedIndexInstrument
        {
            get { return _selectedIndexInstrument; }
            set
            {
                _selectedIndexInstrument = value;

                // Moving up needs an index of at least 1, and moving down needs at most Count−2.
                // With 4 items, index 3 can only go up; with −1 (no selection) down stays enabled,
                // and LineDown catches that. The flags are computed only here, from the count at
                // selection time.
                if (value < 1)
                {
                    _isLineUpPossible = false;
                }
                else
                {
                    _isLineUpPossible = true;
                }

                if (value > (InstrumentRefrigerants.Count - 2))
                {
                    _isLineDownPossible = false;
                }
                else
                {
                    _isLineDownPossible = true;
                }

                OnPropertyChanged("SelectedIndexInstrument");
            }
        }

        public ICommand AddOneCmd
        {
            get { return _addOneCmd; }
            set
            {
                _addOneCmd = value;
                OnPropertyChanged("AddOneCmd");
            }
        }

        // The copy keeps Content and Tag. It is added only while there is room and no entry with
        // the same text exists, and then the catalogue item is disabled.
        private void AddOne()
        {
            int index = SelectedIndexAll;

            if (index >= 0)
            {
                var lbi = new ListBoxItem();
                lbi.Content = AllRefrigerants[index].Content;
                lbi.Tag = AllRefrigerants[index].Tag;

                if (InstrumentRefrigerants.Count < _maxCapacityDevice)
                {
                    bool found = false;

                    for (int i = 0; i < InstrumentRefrigerants.Count; i++)
                    {
                        if ((string) InstrumentRefrigerants[i].Content == (string) lbi.Content)
                        {
                            found = true;
                        }
                    }

                    if (!found)
                    {
                        AllRefrigerants[index].IsEnabled = false;
                        InstrumentRefrigerants.Add(lbi);
                        OnOrderChanged();
                    }
                }
            }
        }

        private bool CanAddOne()
        {
            // Checks only capacity; AddOne itself checks for a selection and duplicates.
            return InstrumentRefrigerants.Count < _maxCapacityDevice;
        }

        public ICommand AddAllCmd
        {
            get { return _addAllCmd; }
            set
            {
                _addAllCmd = value;
                OnPropertyChanged("AddAllCmd");
            }
        }

        // Walks the catalogue in order and adds each entry whose text is not yet present until
        // capacity is reached. With capacity 19, only the first 19 missing entries go in.
        private void AddAll(object parameter)
        {
            for (int i = 0; i < AllRefrigerants.Count; i++)
            {
                var lbi = new ListBoxItem();
                lbi.Content = AllRefrigerants[i].Content;
                lbi.Tag = AllRefrigerants[i].Tag;

                if (InstrumentRefrigerants.Count < _maxCapacityDevice)
                {
                    bool found = false;

                    for (int j = 0; j < InstrumentRefrigerants.Count; j++)
                    {
                        if ((string) InstrumentRefrigerants[j].Content == (string) lbi.Content)
                        {
                            found = true;
                        }
                    }

                    if (!found)
                    {
                        AllRefrigerants[i].IsEnabled = false;
                        InstrumentRefrigerants.Add(lbi);
                        OnOrderChanged();
                    }
                }
            }
        }

        private bool CanAddAll()
        {
            return InstrumentRefrigerants.Count < _maxCapacityDevice;
        }

        public ICommand DeleteOneCmd
        {
            get { return _deleteOneCmd; }
            set
            {
                _deleteOneCmd = value;
                OnPropertyChanged("DeleteOneCmd");
            }
        }

        // Removes the selected entry and re-enables the first catalogue item with exactly the same
        // text.
        private void DeleteOne(object parameter)
        {
            int index = SelectedIndexInstrument;

            if (index >= 0)
            {
                string strRefrigerant = (string) InstrumentRefrigerants[index].Content;
                InstrumentRefrigerants.RemoveAt(index);

                foreach (ListBoxItem lbi in AllRefrigerants)
                {
                    if ((string) lbi.Content == strRefrigerant)
                    {
                        lbi.IsEnabled = true;
                        break;
                    }
                }

                OnOrderChanged();
            }
        }

        private bool CanDeleteOne()
        {
            return SelectedIndexInstrument >= 0;
        }

        public ICommand DeleteAllCmd
        {
            get { return _deleteAllCmd; }
            set
            {
                _deleteAllCmd = value;
                OnPropertyChanged("DeleteAllCmd");
            }
        }

        // For a non-admin, Apply still writes the prepended common records after this, so the
        // device keeps at least one entry.
        private void DeleteAll()
        {
            InstrumentRefrigerants.Clear();

            foreach (ListBoxItem lbi in AllRefrigerants)
            {
                lbi.IsEnabled = true;
            }

            OnOrderChanged();
        }

        private bool CanDeleteAll()
        {
            return InstrumentRefrigerants.Count > 0;
        }

        public ICommand LineUpCmd
        {
            get { return _lineUpCmd; }
            set
            {
                _lineUpCmd = value;
                OnPropertyChanged("LineUpCmd");
            }
        }

        private void LineUp()
        {
            int index = SelectedIndexInstrument;

            // The index is checked together with the flag, because the flag dates from the last
            // selection change.
            if (index >= 1 && _isLineUpPossible)
            {
                InstrumentRefrigerants.Move(index, index - 1);
                OnOrderChanged();
            }
        }

        private bool CanLineUp()
        {
            return _isLineUpPossible;
        }

        public ICommand LineDownCmd
        {
            get { return _lineDownCmd; }
            set
            {
                _lineDownCmd = value;
                OnPropertyChanged("LineDownCmd");
            }
        }

        private void LineDown()
        {
            int index = SelectedIndexInstrument;

            // Requiring index ≥ 0 skips the no-selection case, for which the flag can be true.
            if (index >= 0 && _isLineDownPossible)
            {
                InstrumentRefrigerants.Move(index, index + 1);
                OnOrderChanged();
            }
        }

        private bool CanLineDown()
        {
            return _isLineDownPossible;
        }

        public ICommand UpdateRefrigerantsCmd
        {
            get { return _updateRefrigerantsCmd; }
            set
            {
                _updateRefrigerantsCmd = value;
                OnPropertyChanged("UpdateRefrigerantsCmd");
            }
        }

        // Imports the chosen zip through AllKnownRefrigerants into the database, then reloads both
        // lists whether or not the import succeeded. Cancelling the dialog changes nothing.
        private void UpdateRefrigerants(object parameter)
        {
            var dlg = new OpenFileDialog {Filter = localize["ZIPFile"] + " (*.zip)|*.zip"};

            if (dlg.ShowDialog() == false)
            {
                return;
            }

            var refrigerants = new AllKnownRefrigerants(_database);

            if (refrigerants.ReadRefrigerantFile(dlg.FileName) == false)
            {
                ErrorBox.ShowError(localize.ResourceManager, 24012);
            }

            FillAllList();
        }

        private static bool CanUpdateRefrigerants()
        {
            return true;
        }

        // Assigns the backing fields directly, so the setters' change notifications are not
        // raised.
        private void CreateCommandProperties()
        {
            _addOneCmd = new RelayCommand(a => AddOne(), b => CanAddOne());
            _addAllCmd = new RelayCommand(AddAll, b => CanAddAll());
            _deleteOneCmd = new RelayCommand(DeleteOne, b => CanDeleteOne());
            _deleteAllCmd = new RelayCommand(a => DeleteAll(), b => CanDeleteAll());
            _lineUpCmd = new RelayCommand(a => LineUp(), b => CanLineUp());
            _lineDownCmd = new RelayCommand(a => LineDown(), b => CanLineDown());
            _updateRefrigerantsCmd = new RelayCommand(UpdateRefrigerants, b => CanUpdateRefrigerants());
        }

        // Set at the start of FillAllList and cleared at the start of the completion handler.
        public bool ReadingData
        {
            get { return _readingData; }
            set
            {
                _readingData = value;
                OnPropertyChanged("ReadingData");
            }
        }
    }
}
