/*
 * Backs a licensed page where the user builds an ordered list of refrigerants for a gauge and
 * saves it as a binary file. ActivateWPF loads the source list from hex-encoded records in the
 * database configuration through FillAllList and FillBlock. The add, delete and reorder commands
 * then move copies of those items into InstrumentRefrigerants, marking the list dirty and keeping
 * the counters in step. The selected limit sets both the capacity (40 or 59) and the default set,
 * and the export commands check the list length against that capacity. WriteRefrigerantToByteArray
 * turns the item tags back into 129-byte records behind a 4-byte header, which Apply or the
 * bin-file writers consume.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.Text;
using Common.Logging;
using Obbera.Base;
using Obbera.Modules.Interfaces;
using Obbera.DataAccess.Interfaces;
using Obbera.BusinessObjects.Instrument.Interfaces;

using ElnoRex.Alneza;
using ElnoRex.Alneza_2015;
using Obbera.DB;
using Obbera.Modules;
using Obbera.BusinessObjects.Refrigerants;

namespace Obbera.Modules.Instrument.Alneza.TabPageOfflineRefrigerantsBinExport
{
    /// <summary>
    /// Page to edit refrigerants list on device.
    /// </summary>
    public class OfflineRefrigerantsExportViewModel : ObberaPage
    {
        /// <summary>
        /// Logger for this class; it records the database path read during the license check.
        /// </summary>
        private static readonly ILog Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// size defining of one refrigerant (129 bytes)
        /// </summary>
        public const int ConstSizeOneRefrigerant = 129;

        /// <summary>
        /// Upper-case display names that AddDefault matches with Contains. It is replaced whenever
        /// the limit selection changes or FillAllList runs.
        /// </summary>
        System.Collections.ArrayList _defaultRefrigerants;
        private IDatabase _database;
        /// <summary>
        /// _refrigerants570 receives the list in Apply and answers the H2O check for every byte
        /// build. _refrigerants558 is passed only to the 558 bin-file writer.
        /// </summary>
        private Refrigerant570 _refrigerants570;
        private Refrigerant558 _refrigerants558;
        /// <summary>
        /// Maximum list length for the selected gauge family: 40 for limit index 0 and 59 for index
        /// 1. The add commands stop at it, and the exports refuse any list longer than it.
        /// </summary>
        private int _maxCapacityDevice;
        /// <summary>
        /// When true, FillAllList also loads the Ref2 block, whose item tags start at 1000.
        /// </summary>
        private Boolean _isAmmoniakAllowed;
        /// <summary>
        /// Every list change sets this through OnOrderChanged, and Apply writes nothing while it is
        /// false.
        /// </summary>
        private Boolean _isDirty;
        /// <summary>
        /// Result of the license check, returned by IsEnabled.
        /// </summary>
        private Boolean _isEnabled;

        //
        // refrigerants.bin file management and flags
        //
        private RefrigerantsBinFile _refrigerantsBinFile;
        /// <summary>
        /// Writer used only for the 558 export; the 550, 557 and 570 exports go through
        /// _refrigerantsBinFile.
        /// </summary>
        private RefrigerantsBinFile558 _refrigerantsBinFile558;
        private ICommand _exportBinFile550Cmd;
        private ICommand _exportBinFile557Cmd;
        private ICommand _exportBinFile570Cmd;
        private ICommand _exportBinFile558Cmd;


        //
        // Refrigerant list handling
        //
        private ObservableCollection<ListBoxItem> _allRefrigerants;
        private int _selectedIndexAll;
     
        /// <summary>
        /// Ordered target list. Its order is the record order in the exported bytes, and each
        /// item's Tag is the encoded source index that WriteRefrigerantToByteArray reads back.
        /// </summary>
        private ObservableCollection<ListBoxItem> _instrumentRefrigerants;
        private int _selectedIndexInstrument;
     
        //
        // Refrigerant list handling commands
        // 
        private ICommand _addOneCmd;
        private ICommand _addAllCmd;
        private ICommand _addDefaultCmd;
        private ICommand _deleteOneCmd;
        private ICommand _deleteAllCmd;
        private ICommand _lineUpCmd;
        /// <summary>
        /// Set in the SelectedIndexInstrument setter from the list count at that moment, and read
        /// by LineUp and CanLineUp.
        /// </summary>
        private Boolean _isLineUpPossible;
        private ICommand _lineDownCmd;
        private Boolean _isLineDownPossible;
        private ICommand _updateRefrigerantsCmd;
        

        //For Activity Indicator
        private bool _readingData;

        /// <summary>
        /// Display texts for the limit choices. The selected entry's index becomes
        /// SelectedRefrigerantLimit, so index 0 is the 5xx family and index 1 is the 558.
        /// </summary>
        private ObservableCollection<string> _RefrigerantLimits;
        private int _SelectedRefrigerantLimit;

        /// <summary>
        /// Items currently on the instrument list, refreshed after each add or delete.
        /// </summary>
        private int _numberOfExports;
        /// <summary>
        /// Running count of source refrigerants still offered. FillAllList and DeleteAll set it to
        /// the full count, and the add and delete steps adjust it by one.
        /// </summary>
        private int _numberOfPossibleRefrigerants;

        /// <summary>
        /// CheckLicense runs first so IsEnabled is settled. intialize must come before the page is
        /// created, so the commands and collections exist before the page binds to this object as
        /// its DataContext. The lists stay empty until ActivateWPF supplies a database.
        /// </summary>
        public OfflineRefrigerantsExportViewModel(IConnectionInformer connectionInformer)
            : base(ResourceHandler.GetResourceManager())
        {
            //Initialize
            _isEnabled = false;

            CheckLicense();
            intialize();

            Page = new OfflineRefrigerantsExport();
            Page.DataContext = this;

            NumberOfExports = 0;
        }

        /// <summary>
        /// Checks the license key against the measurement program's database directory and stores
        /// the result in _isEnabled.
        /// </summary>
        private void CheckLicense()
        {
            string strDBPath = DataAccess.ModelMDB.ModelMDB.DBGetDirectoryName(Base.ProgramType.Measurement);

            Log.Info("DB Path:" + strDBPath);

            _isEnabled = DB.License.IsValidKey(strDBPath, "7EAF59A3-85B6-4ED8-88F4-C823D3D8B8DF");
        }

        public override string GetCategory()
        {
            return localize["Category.Device.Text"];
        }

        public override string GetName()
        {
            return localize["Name.OfflineRefrigerantsExport.Text"];
        }

        public override ImageSource GetImageSource()
        {
            return GetImageSource("NavigationIconRefrigerantConsumption");
        }

        public override int GetIndex()
        {
            return 1310 ;
        }

        public override bool IsEnabled()
        {
            return _isEnabled;
        }

        /// <summary>
        /// The database must be stored before FillAllList runs, because FillAllList reads the
        /// refrigerant records through a Config built on it. Every activation reloads the source
        /// list and clears the instrument list.
        /// </summary>
        public override void ActivateWPF(Frame frame, IDatabase database, object parameter = null)
        {
            _database = database;
            FillAllList();
            frame.Navigate(Page);
        }

        /// <summary>
        /// Order matters: entry 0 must stay the 5xx limit and entry 1 the 558 limit.
        /// SelectedRefrigerantLimit, FillAllList and the CanExport checks compare the index with 0
        /// and 1.
        /// </summary>
        private void FillRefrigerantLimits()
        {
            _RefrigerantLimits = new ObservableCollection<string>();
            _RefrigerantLimits.Add(localize["Refrigerants.Limit.5xx.Text"]);
            _RefrigerantLimits.Add(localize["Refrigerants.Limit.558.Text"]);
        }

        /// <summary>
        /// If input values are not valid, user can stop closing this page.
        /// </summary>
        /// <returns>If true input value can be corrected</returns>
        public override bool Deactivate()
        {
            // Always lets the page close; unsaved list changes are not checked.
            return true;
        }

        /// <summary>
        /// Initialize
        /// </summary>
        private void intialize()
        {

            // Capacity stays 0 until FillAllList or the limit setter sets it. Until then CanAddOne
            // and the other add checks (count < 0) are false, so nothing can be added before
            // activation.
            _maxCapacityDevice = 0;
            _isAmmoniakAllowed = false;

         
            _isDirty = false;


            _refrigerants570        = new Refrigerant570();
            _refrigerants558        = new Refrigerant558();
            _refrigerantsBinFile    = new RefrigerantsBinFile();
            _refrigerantsBinFile558 = new RefrigerantsBinFile558();

            AllRefrigerants        = new ObservableCollection<ListBoxItem>();
            InstrumentRefrigerants = new ObservableCollection<ListBoxItem>();


            //
            // refrigerant limits.
            //
            FillRefrigerantLimits();


            // Commands are built after the collections that their CanExecute checks read.
            CreateCommandProperties();
        }

        /// <summary>
        /// allows export of a refrigerant list into a the instrument
        /// </summary>
        public Visibility BinFileExportVisible
        {
            get
            {
                // The export buttons are always shown; whether they are enabled depends only on
                // the limit selection.
                return Visibility.Visible;
            }
        }
        /// <summary>
        /// allows export of a refrigerant list into a the instrument
        /// </summary>
        public ICommand ExportBinFile550Cmd
        {
            get
            {
                return _exportBinFile550Cmd;
            }
            set
            {
                _exportBinFile550Cmd = value;
                OnPropertyChanged("ExportBinFile550Cmd");
            }
        }

        /// <summary>
        /// allows export of a refrigerant list into a the instrument
        /// </summary>
        private void ExportBinFile550(object parameter)
        {

            // A list exactly at capacity is still exported, and only a longer one brings up the
            // warning. Example: 50 items built under limit 1 (capacity 59), then a switch to limit
            // 0 (capacity 40): 50 > 40, so the warning appears.
            if (InstrumentRefrigerants.Count <= _maxCapacityDevice) {
                ExportRefrigerants(550);
            } else {
                ShowRefrigerantMessage();
            }
        }
        /// <summary>
        /// allows export of a refrigerant list into a the instrument
        /// </summary>
        public ICommand ExportBinFile557Cmd
        {
            get
            {
                return _exportBinFile557Cmd;
            }
            set
            {
                _exportBinFile557Cmd = value;
                OnPropertyChanged("ExportBinFile557Cmd");
            }
        }
        
        /// <summary>
        /// allows export of a refrigerant list into a the instrument
        /// </summary>
        public ICommand ExportBinFile558Cmd
        {
            get
            {
                return _exportBinFile558Cmd;
            }
            set
            {
                _exportBinFile558Cmd = value;
                OnPropertyChanged("ExportBinFile558Cmd");
            }
        }

        /// <summary>
        /// allows export of a refrigerant list into a the instrument
        /// </summary>
        private void ExportBinFile558(object parameter)
        {

            // Same capacity rule as the other exports; under the 558 limit the cap is 59.
            if (InstrumentRefrigerants.Count <= _maxCapacityDevice) {
                ExportRefrigerants(558);
            } else {
                ShowRefrigerantMessage();
            }
        }
        /// <summary>
        /// allows export of a refrigerant list into a the instrument
        /// </summary>
        private void ExportBinFile557(object parameter)
        {

            if (InstrumentRefrigerants.Count <= _maxCapacityDevice) {
                ExportRefrigerants(557);
            } else {
                ShowRefrigerantMessage();
            }
        }


        /// <summary>
        /// Nothing is built or written when the dialog is cancelled. The bytes are built with the
        /// type, so 550 and 557 get their short names reworked. Type 558 goes to its own writer
        /// with the Refrigerant558 object, and every other type goes to the common writer with the
        /// Refrigerant570 object.
        /// </summary>
        private void ExportRefrigerants (int type)
        {
            Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog();
            dialog.DefaultExt = ".bin";
            dialog.Filter     = "Refrigerantsbin (.bin)|*.bin";


            Nullable<bool> result = dialog.ShowDialog();

            if (result == true)
            {
                byte[] byRefList = WriteRefrigerantToByteArray(type);
                if (558 == type) {
                    _refrigerantsBinFile558.Export(dialog.FileName, type, _refrigerants558, byRefList);
                } else {
                    _refrigerantsBinFile.Export(dialog.FileName, type, _refrigerants570, byRefList);
                }
            }
        }

        /// <summary>
        /// allows export of a refrigerant list into a the instrument
        /// </summary>
        public ICommand ExportBinFile570Cmd
        {
            get
            {
                return _exportBinFile570Cmd;
            }
            set
            {
                _exportBinFile570Cmd = value;
                OnPropertyChanged("ExportBinFile570Cmd");
            }
        }


        private void ExportBinFile570(object parameter)
        {

            if (InstrumentRefrigerants.Count <= _maxCapacityDevice) {
                ExportRefrigerants(570);
            } else {
                ShowRefrigerantMessage();
            }
        }

        /// <summary>
        /// Enables the 550, 557 and 570 exports only when limit index 0 is selected.
        /// </summary>
        private bool CanExportBinFile()
        {
            return SelectedRefrigerantLimit == 0;
        }

        /// <summary>
        /// Enables the 558 export only when limit index 1 is selected.
        /// </summary>
        private bool CanExportBinFile558()
        {
            return SelectedRefrigerantLimit == 1;
        }

        /// <summary>
        /// Fills up of the all_ref_list
        /// </summary>
        private void FillAllList()
        {

            // Both lists are cleared, so any list built earlier is dropped on each reload.
            AllRefrigerants.Clear();
            InstrumentRefrigerants.Clear();
            ReadingData = true;

            try
            {
                // Capacity and default set follow the current limit index, with the same rule as
                // the SelectedRefrigerantLimit setter: 59 for index 1, otherwise 40.
                _maxCapacityDevice = 40;
                _defaultRefrigerants = Const570.DefaultRefrigerants;
                if (1 == SelectedRefrigerantLimit)
                {
                    _maxCapacityDevice = 59;
                    _defaultRefrigerants = Const551_558.DefaultRefrigerants;
                }
            }
            catch
            {
                _maxCapacityDevice = 40;
            }

              
            // Ref1 and Ref2 hold the records as space-separated hex bytes. The default passed here
            // is an empty string, which FillBlock treats as no records.
            Config myConfig = new Config(_database);
            string strRef1 = myConfig.getValueLongMachine("Refrigerants.Ref1", string.Empty);
            string strRef2 = myConfig.getValueLongMachine("Refrigerants.Ref2", string.Empty);
            

            FillBlock(strRef1, 0);

            // Ref2 items get tags offset by 1000, so WriteRefrigerantToByteArray can tell which
            // block to read each record back from.
            if (_isAmmoniakAllowed)
                FillBlock(strRef2, 1000);
            

            // Nothing is on the instrument list yet, so every loaded refrigerant counts as
            // possible.
            NumberOfPossibleRefrigerants = AllRefrigerants.Count;
            ReadingData = false;
        }

        /// <summary>
        /// Parses a hex string into 129-byte records and adds one source-list item per whole
        /// record. Trailing bytes short of a full record are ignored; for example, 300 tokens give
        /// 2 items. Each record holds a long name in bytes 0–9 and a short name in bytes 10–19,
        /// each ending at its first zero byte or after 10 bytes.
        /// </summary>
        private void FillBlock(string strBytes, int iOffset)
        {

            strBytes = strBytes.Trim();
            if (strBytes.Length == 0) {
                return;
            }

            string[] strlist = strBytes.Split(new char[] { ' ' });

            byte[] myByteResult = new Byte[strlist.Length];

            for (int i = 0; i < strlist.Length; i++) {
                // Byte.Parse throws on any token that is not a hex byte, so one bad token stops
                // the whole load.
                myByteResult[i] = Byte.Parse(strlist[i], System.Globalization.NumberStyles.HexNumber);
            }

            for (int i= 0; i < strlist.Length / ConstSizeOneRefrigerant; i++)
            {
                // Both offsets start at 10 and, while scanning down, end at the lowest index that
                // holds a zero, which gives the name length. Without a zero in the 10 bytes, all
                // 10 are used. Example: zeros at 3 and 7 give a length of 3.
                int iOffsetL          = 10;
                int iOffsetS          = 10;
                int it;
                for (it = 9; it >= 0; it--)
                {
                    if (myByteResult[i * ConstSizeOneRefrigerant + it] == 0)
                        iOffsetL = it;
                    if (myByteResult[i * ConstSizeOneRefrigerant + it + 10] == 0)
                        iOffsetS = it;
                }

                byte[] bydata = new byte[iOffsetL];
                byte[] bydataS = new byte[iOffsetS];

                int ich;
                for (ich = 0; ich < iOffsetL; ich++)
                    bydata[ich] = myByteResult[i * ConstSizeOneRefrigerant + ich];
                for (ich = 0; ich < iOffsetS; ich++)
                    bydataS[ich] = myByteResult[i * ConstSizeOneRefrigerant + ich + 10];


                Encoding ascii = Encoding.ASCII;
                string strchars = ascii.GetString(bydata);
                string strcharsS = ascii.GetString(bydataS);

                ListBoxItem li = new ListBoxItem();
                string strLongName = strchars;

                // The short name is shown first when it differs and does not end in T; long ABC
                // with short XY gives "XY (ABC)". Otherwise only the long name is shown. This text
                // is what the duplicate checks and AddDefault compare.
                if (strchars != strcharsS && !strcharsS.EndsWith("T"))
                    strLongName = strcharsS + " (" + strLongName + ")";


                li.Content = strLongName ;
                li.IsEnabled = true;
                // Tag is the record index plus the block offset: Ref1 record 5 gets 5, and Ref2
                // record 5 gets 1005.
                li.Tag = i+ iOffset;

                AllRefrigerants.Add(li);
            }

        }

        private void OnOrderChanged()
        {
            _isDirty = true;
        }

        /// <summary>
        /// Write configuration on device.
        /// </summary>
        /// <returns>True if all configuration is written else false.</returns>
        public Boolean Apply()
        {

            // Nothing is written while the list is unchanged, and that still counts as success.
            if (!_isDirty)
                return true;

            


            // Type 0 matches none of the export types, so the short names are written as stored.
            byte[] byRef = this.WriteRefrigerantToByteArray(0);
            return WriteAllRefrigerantsToDevice(byRef);
        }

        /// <summary>
        /// Write Refrigerants to Array to fill the refrigerant.bin file
        ///  or Write the whole refrigerant-list to the Bin-File
        /// </summary>
        private byte[] WriteRefrigerantToByteArray(int type)
        {

            // One leading slot is always reserved for common record 0, and a second for common
            // record 1 when H2O is used. The count is therefore the selected items plus 1 or 2.
            bool wasH2Oused = _refrigerants570.IsH2OUsed();
            int iCount = InstrumentRefrigerants.Count;
            iCount += 1;
            if (wasH2Oused)
                iCount += 1;

            // Example: 5 selected items without H2O give iCount 6 and 6 * 129 + 4 = 778 bytes.
            byte[] byRef = new byte[iCount * ConstSizeOneRefrigerant + 4];

            // The header holds the record count in bytes 0–1, low byte first, then the record size
            // in byte 2 and zero in byte 3. A count of 300 would give 44 and 1.
            byRef[0] = (byte)(iCount % 0x100);
            byRef[1] = (byte)(iCount / 0x100);
            byRef[2] = (byte)ConstSizeOneRefrigerant;
            byRef[3] = (byte)0;
            int ipos = 4;

            //get all Referigerants
            Config myConfig = new Config(_database);
            // The three blocks are read again for each build, so the bytes reflect the stored data
            // at build time, not at list-load time.
            string strRefCommon = myConfig.getValueLongMachine("Refrigerants.Common", string.Empty);
            string strRef1 = myConfig.getValueLongMachine("Refrigerants.Ref1", string.Empty);
            string strRef2 = myConfig.getValueLongMachine("Refrigerants.Ref2", string.Empty);


            AddOneRefrigerant(strRefCommon, 0, byRef, ipos);
            ipos += ConstSizeOneRefrigerant;
            if (wasH2Oused)
            {
                AddOneRefrigerant(strRefCommon, 1, byRef, ipos);
                ipos += ConstSizeOneRefrigerant;
            }

            for (int i = 0; i < InstrumentRefrigerants.Count; i++)
            {
                // Tags decode as follows: below 1000 is a Ref1 index; 1000–1999 is a Ref2 index
                // plus 1000; 2000 or more is a Common index plus 2000. A negative tag writes
                // common record 0 instead.
                int iNumber = (int)InstrumentRefrigerants[i].Tag;
                if (iNumber >= 0)
                {
                    if (iNumber < 1000)
                        AddOneRefrigerant(strRef1, iNumber, byRef, ipos);
                    else if (iNumber < 2000)
                        AddOneRefrigerant(strRef2, iNumber - 1000, byRef, ipos);
                    else
                        AddOneRefrigerant(strRefCommon, iNumber - 2000, byRef, ipos);

                    // Only the 550 and 557 builds rewrite the short name of each selected record;
                    // the leading common records are left unchanged.
                    if (type == 557 || type == 550)
                    {
                        ChangeSomeShortNamesTx(byRef, ipos);
                    }
                }
                else
                {
                    AddOneRefrigerant(strRefCommon, 0, byRef, ipos);
                }
                // Each selected item fills exactly one 129-byte slot, matching the count in the
                // header.
                ipos += ConstSizeOneRefrigerant;
             }

            return byRef;

        }

        /// <summary>
        /// Works on the 10-byte short-name field at ipos + 10. When byte 0x54 sits at position 1
        /// (with a zero after it), 2 or 3 of the field, it moves to position 0 and the bytes before
        /// it shift right by one; for example, A, 0x54, 0 becomes 0x54, A, 0. Only the first
        /// matching position is handled, and fields without 0x54 there stay untouched.
        /// </summary>
        private  void ChangeSomeShortNamesTx(byte[] byRef, int ipos)
        {
            int i2Pos = ipos + 10;
            if ((byRef[i2Pos + 1] == 0x54) && (byRef[i2Pos + 2] == 0))
            {
                byRef[i2Pos + 1] = byRef[i2Pos];
                byRef[i2Pos] = 0x54;

                // After the swap, the field's original first byte sits at position 1. The two
                // values checked here replace the whole field start with a fixed five-byte name
                // followed by a zero.
                if (byRef[i2Pos + 1] == 0x32)
                {
                    byRef[i2Pos] = 0x52;
                    byRef[i2Pos + 1] = 0x34;
                    byRef[i2Pos + 2] = 0x30;
                    byRef[i2Pos + 3] = 0x37;
                    byRef[i2Pos + 4] = 0x44;
                    byRef[i2Pos + 5] = 0;
                }
                else if (byRef[i2Pos + 1] == 0x33)
                {
                    byRef[i2Pos] = 0x52;
                    byRef[i2Pos + 1] = 0x34;
                    byRef[i2Pos + 2] = 0x32;
                    byRef[i2Pos + 3] = 0x32;
                    byRef[i2Pos + 4] = 0x44;
                    byRef[i2Pos + 5] = 0;
                }
            }
            else if (byRef[i2Pos + 2] == 0x54)
            {
                // 0x54 at position 2: the two bytes before it shift right and 0x54 takes position
                // 0, so A, B, 0x54 becomes 0x54, A, B.
                byRef[i2Pos + 2] = byRef[i2Pos + 1];
                byRef[i2Pos + 1] = byRef[i2Pos];
                byRef[i2Pos] = 0x54;
            }
            else if (byRef[i2Pos + 3] == 0x54)
            {
                // 0x54 at position 3: three bytes shift right, so A, B, C, 0x54 becomes 0x54, A,
                // B, C.
                byRef[i2Pos + 3] = byRef[i2Pos + 2];
                byRef[i2Pos + 2] = byRef[i2Pos + 1];
                byRef[i2Pos + 1] = byRef[i2Pos];
                byRef[i2Pos] = 0x54;
            }
        }
        /// <summary>
        /// instant write of all refrigerants to device
        /// </summary>
        private bool WriteAllRefrigerantsToDevice(byte[] byRef)
        {
            try
            {
                // The whole buffer is handed to the Refrigerant570 object, and any exception from
                // that assignment is reported as false.
                _refrigerants570.RefrigerantList = byRef;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Parses the full hex string again on every call and copies record iNumber into byRef at
        /// iPos. For iNumber 2 it reads source bytes 258 to 386. An empty string leaves one empty
        /// token, which Byte.Parse rejects with a FormatException, and an index past the parsed
        /// data throws IndexOutOfRangeException.
        /// </summary>
        private void AddOneRefrigerant(string strBytes, int iNumber, byte[] byRef, int iPos)
        {
            string[] strlist = strBytes.Trim().Split(new char[] { ' ' });

            byte[] myByteResult = new Byte[strlist.Length];

            for (int i = 0; i < strlist.Length; i++)
            {
                myByteResult[i] = Byte.Parse(strlist[i], System.Globalization.NumberStyles.HexNumber);
            }

            for (int i = 0; i < ConstSizeOneRefrigerant; i++)
            {
                byRef[iPos + i] = myByteResult[iNumber * ConstSizeOneRefrigerant + i];
            }
        }

        /// <summary>
        /// ListBox Items for AllRefrigerants
        /// </summary>
        public ObservableCollection<ListBoxItem> AllRefrigerants{
            get
            {
                return _allRefrigerants;
            }
            set
            {
                _allRefrigerants = value;
                OnPropertyChanged("AllRefrigerants");
            }
        }

         /// <summary>
        /// Property for selecting the element of the list in the listbox for AllRefrigerants
        /// </summary>
        public int SelectedIndexAll
        {
            get
            {
                return _selectedIndexAll;
            }
            set
            {
                _selectedIndexAll = value;
                OnPropertyChanged("SelectedIndexAll");
            }
            
        }

        /// <summary>
        /// ListBox Items for Instrument
        /// </summary>
        public ObservableCollection<ListBoxItem> InstrumentRefrigerants
        {
            get
            {
                return _instrumentRefrigerants;
            }
            set
            {
                _instrumentRefrigerants = value;
                OnPropertyChanged("InstrumentRefrigerants");
            }
        }

        /// <summary>
        /// Property for selecting the element of the list in the listbox for Instrument
        /// </summary>
        public int SelectedIndexInstrument
        {
            get
            {
                return _selectedIndexInstrument;
            }
            set
            {
                _selectedIndexInstrument = value;
                // Line up needs an item above (index ≥ 1), and line down needs one below (index ≤
                // Count − 2). With 3 items, index 0 allows only down and index 2 only up. Both
                // flags use the count at the moment the index is set. No selection (−1) turns off
                // up, and LineDown's own iPos ≥ 0 check covers down.
                if (value < 1)
                    _isLineUpPossible = false;
                else
                    _isLineUpPossible = true;
                if (value > (InstrumentRefrigerants.Count-2)) {
                    _isLineDownPossible = false;
                }else{
                    _isLineDownPossible = true;
                }
                OnPropertyChanged("SelectedIndexInstrument");
            }
        }

        /// <summary>
        /// Command for adding one refrigerant from allRefriglist to Instrumentlist
        /// </summary>
        public ICommand AddOneCmd
        {
            get
            {
                return _addOneCmd;
            }
            set
            {
                _addOneCmd = value;
                OnPropertyChanged("AddOneCmd");
            }
        }


        private void AddOne()
        {
            // SelectedIndexAll is −1 when nothing is selected, and the check skips that case.
            int iPos = SelectedIndexAll;
            if (iPos >= 0) {
                // A new item carries the same Content and Tag, because a WPF element can have only
                // one parent and the original stays in the source list.
                ListBoxItem li = new ListBoxItem();
                li.Content = AllRefrigerants[iPos].Content;
                li.Tag = AllRefrigerants[iPos].Tag;

                //Add only if actual refrigerants count is smaller than the device capacity
                if (InstrumentRefrigerants.Count < _maxCapacityDevice) {
                    Boolean bcontinue = false;
                    // Duplicates are found by their displayed text, not by tag.
                    for (int i = 0; i < InstrumentRefrigerants.Count; i++)
                    {
                            if ((string)(InstrumentRefrigerants[i].Content) == (string)(li.Content))
                            {
                                bcontinue = true;
                                NumberOfPossibleRefrigerants += 1;
                            }
                    }
                    if(!bcontinue)
                    {
                        // The source item is disabled so it cannot be picked again.
                        AllRefrigerants[iPos].IsEnabled = false;
                        NumberOfPossibleRefrigerants -= 1;
                        InstrumentRefrigerants.Add(li);

                        OnOrderChanged();
                    }
                    NumberOfExports = InstrumentRefrigerants.Count;
                }
            }

            
        }

        /// <summary>
        /// Also greys out the button once the list reaches capacity; CanAddAll and CanAddDefault
        /// apply the same rule.
        /// </summary>
        private bool CanAddOne()
        {
            return (InstrumentRefrigerants.Count < _maxCapacityDevice);
        }

        /// <summary>
        /// Command for adding all refrigerant from allRefriglist to Instrumentlist
        /// </summary>
        public ICommand AddAllCmd
        {
            get
            {
                return _addAllCmd;
            }
            set
            {
                _addAllCmd = value;
                OnPropertyChanged("AddAllCmd");
            }
        }


        /// <summary>
        /// Copies source items in order until capacity is reached. With capacity 40 and 60 source
        /// items, only the first 40 not already present are added.
        /// </summary>
        private void AddAll(object parameter)
        {
            for (int i = 0; i < AllRefrigerants.Count; i++)
            {
                ListBoxItem li = new ListBoxItem();
                li.Content = AllRefrigerants[i].Content;
                li.Tag = AllRefrigerants[i].Tag;

                if (InstrumentRefrigerants.Count < _maxCapacityDevice)
                    AddToInstrumentRefrigerants(i, li);
            }
        }

        /// <summary>
        /// Shared by AddAll and AddDefault. n is the index of the source item to disable, and item
        /// is the copy to append. A text duplicate is skipped and leaves the list unchanged.
        /// </summary>
        private void AddToInstrumentRefrigerants(int n, ListBoxItem item)
        {
            Boolean alreadyInserted = false;
            for (int i = 0; i < InstrumentRefrigerants.Count; i++)
            {
                if ((string)(InstrumentRefrigerants[i].Content) == (string)(item.Content)) {
                        alreadyInserted = true;
                        NumberOfPossibleRefrigerants += 1;
                }
            }
            if (!alreadyInserted) {
                NumberOfPossibleRefrigerants -= 1;

                AllRefrigerants[n].IsEnabled = false;
                InstrumentRefrigerants.Add(item);
                OnOrderChanged();
            }
            NumberOfExports = InstrumentRefrigerants.Count;
        }

        private bool CanAddAll()
        {
            return (InstrumentRefrigerants.Count < _maxCapacityDevice);
        }

        /// <summary>
        /// Command for adding Default refrigerant from allRefriglist to Instrumentlist
        /// </summary>
        public ICommand AddDefaultCmd
        {
            get
            {
                return _addDefaultCmd;
            }
            set
            {
                _addDefaultCmd = value;
                OnPropertyChanged("AddDefaultCmd");
            }
        }


        private void AddDefault(object parameter)
        {
            for (int i = 0; i < AllRefrigerants.Count; i++) {
                ListBoxItem li = new ListBoxItem();
                li.Content = AllRefrigerants[i].Content;
                li.Tag = AllRefrigerants[i].Tag;

                // The default set is matched against the upper-cased display text, so a
                // refrigerant shown as "short (long)" must appear in that form to match.
                if ((InstrumentRefrigerants.Count < _maxCapacityDevice) && (_defaultRefrigerants.Contains(li.Content.ToString().ToUpper()))) { 
                    AddToInstrumentRefrigerants(i, li);
                }
            }
        }

        private bool CanAddDefault()
        {
            return (InstrumentRefrigerants.Count < _maxCapacityDevice);
        }

        /// <summary>
        /// Command for deleting one refrigerant from Instrumentlist
        /// </summary>
        public ICommand DeleteOneCmd
        {
            get
            {
                return _deleteOneCmd;
            }
            set
            {
                _deleteOneCmd = value;
                OnPropertyChanged("DeleteOneCmd");
            }
        }


        private void DeleteOne(object parameter)
        {
            int iPos = SelectedIndexInstrument;
            // The range check handles no selection (−1) and any index beyond the current list.
            if ((iPos >= 0) && (iPos < InstrumentRefrigerants.Count)) {
                String strremoveName;
                strremoveName = (string)InstrumentRefrigerants[iPos].Content;
                InstrumentRefrigerants.RemoveAt(iPos);
                foreach (ListBoxItem li in AllRefrigerants) {
                    if ((string)li.Content == strremoveName){
                        li.IsEnabled = true;
                        break;
                    }
                }
                OnOrderChanged();
                NumberOfExports = InstrumentRefrigerants.Count;
                NumberOfPossibleRefrigerants += 1;

            }
        }

        private bool CanDeleteOne()
        {
            return (_selectedIndexInstrument >= 0);
        }
        /// <summary>
        /// Command for deleting all refrigerants from Instrumentlist
        /// </summary>
        public ICommand DeleteAllCmd
        {
            get
            {
                return _deleteAllCmd;
            }
            set
            {
                _deleteAllCmd = value;
                OnPropertyChanged("DeleteAllCmd");
            }
        }

        private void DeleteAll()
        {
            // Every source item is re-enabled and both counters are reset, so all refrigerants are
            // offered again.
            InstrumentRefrigerants.Clear();

            foreach (ListBoxItem li in AllRefrigerants)
            {
                    li.IsEnabled = true;
            }

            OnOrderChanged();
            NumberOfExports = InstrumentRefrigerants.Count;
            NumberOfPossibleRefrigerants = AllRefrigerants.Count;
        }

        private bool CanDeleteAll()
        {
            return (InstrumentRefrigerants.Count > 0);
        }

        /// <summary>
        /// Command for changing order Line up
        /// </summary>
        public ICommand LineUpCmd
        {
            get
            {
                return _lineUpCmd;
            }
            set
            {
                _lineUpCmd = value;
                OnPropertyChanged("LineUpCmd");
            }
        }


        private void LineUp()
        {

            int iPos = SelectedIndexInstrument;
            if ((iPos >= 1) &&  _isLineUpPossible)
            {
                // Move keeps the same item object and shifts its neighbour down one place. The
                // change is marked dirty so Apply writes the new order.
                InstrumentRefrigerants.Move(iPos, iPos-1);
                OnOrderChanged();
            }
        }

        private bool CanLineUp()
        {
            return (_isLineUpPossible);
        }


        /// <summary>
        /// Command for changing order Line down
        /// </summary>
        public ICommand LineDownCmd
        {
            get
            {
                return _lineDownCmd;
            }
            set
            {
                _lineDownCmd = value;
                OnPropertyChanged("LineDownCmd");
            }
        }

        private void LineDown()
        {

            int iPos = SelectedIndexInstrument;
            if ((iPos >= 0) && _isLineDownPossible)
            {
                // Mirror of LineUp: the item moves one place toward the end of the list.
                InstrumentRefrigerants.Move(iPos, iPos + 1);
                OnOrderChanged();
            }
        }

        private bool CanLineDown()
        {
            return (_isLineDownPossible);
        }


        /// <summary>
        /// Command for updating refrigerantlist from DB
        /// </summary>
        public ICommand UpdateRefrigerantsCmd
        {
            get
            {
                return _updateRefrigerantsCmd;
            }
            set
            {
                _updateRefrigerantsCmd = value;
                OnPropertyChanged("UpdateRefrigerantsCmd");
            }
        }


        /// <summary>
        /// Imports refrigerant data from a zip file that the user picks, through
        /// AllKnownRefrigerants; a cancelled dialog changes nothing. The source list is reloaded
        /// even when the import fails, and that reload also clears the instrument list.
        /// </summary>
        private void UpdateRefrigerants(object parameter)
        {

            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.Filter = localize["ZIPFile"] + " (*.zip)|*.zip";

            if (dlg.ShowDialog() == false)
                return;
            
            AllKnownRefrigerants _allKnown = new AllKnownRefrigerants(_database);

            if (!_allKnown.ReadRefrigerantFile(dlg.FileName)) {
                //Information about not valid refrigerant file
                ErrorBox.ShowError(localize.ResourceManager, 24012);
            }

            FillAllList();
        }

        private static bool CanUpdateRefrigerants()
        {
            return true;
        }

        #region CommandCreation

        /// <summary>
        /// Backing fields are set directly, without change notifications. This works because it
        /// runs from intialize before the page exists and binds. The 550, 557 and 570 exports share
        /// one CanExecute tied to limit 0, and the 558 export has its own tied to limit 1.
        /// </summary>
        private void CreateCommandProperties()
        {
            _addOneCmd = new RelayCommand(parameter => AddOne(), parameter => CanAddOne());
            _addAllCmd = new RelayCommand(AddAll, parameter => CanAddAll());
            _addDefaultCmd = new RelayCommand(AddDefault, parameter => CanAddDefault());
            _deleteOneCmd = new RelayCommand(DeleteOne, parameter => CanDeleteOne());
            _deleteAllCmd = new RelayCommand(parameter => DeleteAll(), parameter => CanDeleteAll());
            _lineUpCmd = new RelayCommand(parameter => LineUp(), parameter => CanLineUp());
            _lineDownCmd = new RelayCommand(parameter => LineDown(), parameter => CanLineDown());
            _updateRefrigerantsCmd = new RelayCommand(UpdateRefrigerants, parameter => CanUpdateRefrigerants());
            _exportBinFile550Cmd = new RelayCommand(ExportBinFile550, parameter => CanExportBinFile());
            _exportBinFile557Cmd = new RelayCommand(ExportBinFile557, parameter => CanExportBinFile());
            _exportBinFile558Cmd = new RelayCommand(ExportBinFile558, parameter => CanExportBinFile558());
            _exportBinFile570Cmd = new RelayCommand(ExportBinFile570, parameter => CanExportBinFile());
        }
        #endregion

        public bool ReadingData
        {
            get { return _readingData; }
            set { _readingData = value; OnPropertyChanged("ReadingData"); }
        }

        /// <summary>
        /// Die Liste an verfügbaren Einstellungen.
        /// </summary>
        public ObservableCollection<string> RefrigerantLimits
        {
            get { return _RefrigerantLimits; }
            set { _RefrigerantLimits = value; }
        }

        /// <summary>
        /// Der Index an der aktuellen Position in der Ausstattungsvariantenliste.
        /// </summary>
        public int SelectedRefrigerantLimit
        {
            get { return _SelectedRefrigerantLimit; }
            set {
                // Changing the limit updates only the capacity and the default set; the instrument
                // list is kept as it is. A list now above capacity blocks further adds, and its
                // export shows the warning instead of writing.
                _SelectedRefrigerantLimit = value;
                if (1 == _SelectedRefrigerantLimit)
                {
                    _maxCapacityDevice = 59;
                    _defaultRefrigerants = Const551_558.DefaultRefrigerants;
                }
                else
                {
                    _maxCapacityDevice = 40;
                    _defaultRefrigerants = Const570.DefaultRefrigerants;
                }
                OnPropertyChanged("SelectedRefrigerantLimit");

            }
        }

        private WPFMessageBoxResult ShowRefrigerantMessage()
        {
            // The warning text is fixed English, not taken from the localized resources.
            string strmessage = "List of refrigerant exceeds the maximal number the intrument can handle. No refrigerants list will be created.";
            string strtextinformation = "Warning";
            return WPFMessageBox.Show(strtextinformation, strmessage, WPFMessageBoxButtons.OK, WPFMessageBoxImage.Warning);
        }


        /// <summary>
        /// Number of export in refrigerants.bin export
        /// </summary>
        public int NumberOfExports
        {
            get
            {
                return _numberOfExports;
            }
            set
            {
                _numberOfExports = value;
                OnPropertyChanged("NumberOfExports");
            }
        }

        /// <summary>
        /// Number of refrigerants that can still be added to the export
        /// </summary>
        public int NumberOfPossibleRefrigerants
        {
            get
            {
                return _numberOfPossibleRefrigerants;
            }
            set
            {
                _numberOfPossibleRefrigerants = value;
                OnPropertyChanged("NumberOfPossibleRefrigerants");
            }
        }
    }
}
