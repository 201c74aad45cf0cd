/*
 * Backs a dialog in which the user builds a computed channel's formula from buttons and a channel
 * picker and chooses a unit. The user then either creates a new computed channel or redefines an
 * existing one in the current protocol. The formula is one string built by appending tokens:
 * digits, operators padded with blanks, and channels written as # plus their unique name, with a
 * blank as the token separator. Every formula change re-announces the derived UserInputCompleted
 * and AddChannelEnabled flags. OkCommand passes name, formula and unit to the computed-channel
 * model, then closes the dialog and resets the inputs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Obbera.Base;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.BusinessObjects.Measurement.Interfaces.ComputedChannel;
using Obbera.BusinessObjects.Measurement;
using Obbera.Modules.Interfaces;
using Obbera.Library.Measurement;
using Obbera.DB;
using Obbera.DataAccess.Interfaces;

namespace Obbera.Modules.Instrument.MeasurementViewer.Table.ComputedChannel
{
    internal sealed class FormulaEditorViewModel : PropertyChangedNotifierObject, ILocalizeSupport
    {
        #region Fields

        /// <summary>
        /// Marks a channel reference in the formula; DeleteLastChannelInFormula searches for it to
        /// remove a whole channel token at once.
        /// </summary>
        private const string ChannelPrefix = "#";
        /// <summary>
        /// A single blank with two roles: the token separator in the formula and the first Units
        /// entry, which stands for Unit.NoUnit.
        /// </summary>
        private const string DefaultUnitString = " ";


        /// <summary>
        /// Maps each displayed unit name back to its Unit value; it is filled together with Units,
        /// so every name in Units has an entry here.
        /// </summary>
        Dictionary<string, Unit> _unitDictionary;

        private System.Windows.Input.ICommand arithmeticCommand;
        private System.Windows.Input.ICommand backCommand;
        private System.Windows.Input.ICommand cancelCommand;
        private System.Windows.Input.ICommand digitCommand;
        private System.Windows.Input.ICommand numberSeparatorCommand;
        private System.Windows.Input.ICommand okCommand;
        private bool isOpen;
        private bool _modeRedefineComputedChannels;
        private IComputedChannel selectedComputedChannel;
        private ObservableCollection<IChannel> channels;
        private IChannel selectedChannel;
        private string _selectedUnitItem;

        private readonly IComputedChannelModel model;
        private readonly IProtocol protocol;
        private readonly Config _config;

        #endregion

        #region Constructors

        /// <summary>
        /// Order matters: _unitDictionary must exist before CreateUnitsCollection clears and fills
        /// it. AddChannelsUniqueLabels writes a label onto every channel object, which changes
        /// objects shared with the caller's collection.
        /// </summary>
        public FormulaEditorViewModel(ObservableCollection<IChannel> channels, IProtocol currentProtocol, IDatabase database)
        {
            _config = new Config(database);

            Channels = channels;

            AddChannelsUniqueLabels();           

            protocol = currentProtocol;

            // set Localizer
            localize = new LocalizerClass(ResourceHandler.GetResourceManager());

            _unitDictionary = new Dictionary<string, Unit>();

            model = new Obbera.BusinessObjects.Measurement.ComputedChannel.ComputedChannelModel();  
            CreateUnitsCollection();
        }

        private void AddChannelsUniqueLabels()
        {
            foreach (var channel in Channels)
            {
                channel.UniqueLabel = channel.GetUniqueLabel();
            }   
        }

        #endregion

        #region Methods

        private void CreateComputedChannelsCollection()
        {
            // Refilled from Channels each time redefine mode is switched on, so computed channels
            // added since then appear.
            ComputedChannels.Clear();
            var computedChannels = Channels.Where((IChannel channel) => channel is IComputedChannel);
            foreach (var channel in computedChannels)
            {
                ComputedChannels.Add((IComputedChannel)channel);
            }

            // Selecting the last channel loads its name, formula and unit through the
            // SelectedComputedChannel setter; an empty list selects null, which clears those
            // fields if a channel was selected before.
            SelectedComputedChannel = ComputedChannels.LastOrDefault(); 
         
        }

        private void CreateUnitsCollection()
        {
            _unitDictionary.Clear();
            string unitName = string.Empty;
       
            // The blank entry goes first, so Units starts with the no-unit choice that
            // ClearUiProperties and SetUiProperties fall back to.
            _unitDictionary.Add(DefaultUnitString, Unit.NoUnit);
            Units.Add(DefaultUnitString);
            
            foreach (var item in Enum.GetValues(typeof(Unit)))
            {
                unitName = UnitName.GetLocalizedName((Unit)item);

                // Empty names are skipped, and a name already present keeps its first Unit value,
                // so of two values with the same localized name only the earlier one in enum order
                // can be chosen.
                if (!string.IsNullOrEmpty(unitName) && !_unitDictionary.ContainsKey(unitName))
                {
                    _unitDictionary.Add(unitName, (Unit)item);
                    Units.Add(unitName);
                }
                else
                {
                    unitName = string.Empty;
                }
            }
        }
        #endregion

        #region Commands

        public System.Windows.Input.ICommand ArithmeticCommand
        {
            get
            {
                return arithmeticCommand ?? (arithmeticCommand = new RelayCommand(
                    param => this.ArithmeticCommandExecute(param),
                    param => this.ArithmeticCommandCanExecute(param)));
            }
        }

        private bool ArithmeticCommandCanExecute(object param)
        {
            // An operator cannot start a formula; the button stays disabled until something has
            // been entered.
            return Formula.Length > 0;
        }

        private void ArithmeticCommandExecute(object param)
        {
            // Operators are padded with blanks, adding a leading one only when it is missing: "12"
            // with "+" becomes "12 + ", and "#A " with "-" becomes "#A - ".
            var p = (string)param;
            if (!Formula.EndsWith(DefaultUnitString))
            {
                p = DefaultUnitString + p;
            }
            AddToFormula(p + DefaultUnitString);
        }

        #region BackCommand

        public System.Windows.Input.ICommand BackCommand
        {
            get
            {
                return backCommand ?? (backCommand = new RelayCommand(
                     param => this.BackCommandExecute(param),
                     param => this.BackCommandCanExecute(param)));
            }
        }

        private bool BackCommandCanExecute(object param)
        {
            return Formula.Length > 0;
        }

        private void BackCommandExecute(object param)
        {
            DeleteInFormula();
        }
        #endregion

        #region CancelCommand

        public System.Windows.Input.ICommand CancelCommand
        {
            get
            {
                return cancelCommand ?? (cancelCommand = new RelayCommand(param => this.CancelCommandCommandExecute(param)));
            }
        }

        private void CancelCommandCommandExecute(object param)
        {
            // Closing discards the edited values and empties ComputedChannels, so nothing from
            // this session carries over.
            IsOpen = false;
            ClearUiProperties();
        }

        #endregion

        public System.Windows.Input.ICommand DigitCommand
        {
            get
            {
                return digitCommand ?? (digitCommand = new RelayCommand(param => this.DigitCommandCommandExecute(param)));
            }
        }

        private void DigitCommandCommandExecute(object param)
        {
            var s = (string)param;
            // A blank goes before the digit unless it continues a number or follows a blank: "12"
            // plus "3" gives "123", "#A" plus "5" gives "#A 5", and an empty formula becomes "5".
            if (Formula.Length > 0)
            {
                var lastChar = Formula[Formula.Length - 1];              
                if (!IsDigitOrBlank(lastChar))
                {
                    s = DefaultUnitString + s;
                }
            }
            AddToFormula(s);
        }

        private bool IsDigitOrBlank(char c)
        {
            // The set of allowed characters is rebuilt on each call because the decimal separator
            // comes from the current UI culture, e.g. a comma under a culture that uses one.
            var s = DefaultUnitString+ "0123456789" + DecimalSeparator;
            return s.IndexOf(c) >= 0;
        }

        #region NumberSeparatorCommand

        public System.Windows.Input.ICommand NumberSeparatorCommand
        {
            get
            {
                return numberSeparatorCommand ?? (numberSeparatorCommand = new RelayCommand(
                     param => this.NumberSeparatorCommandCommandExecute(param),
                     param => this.NumberSeparatorCommandCanExecute(param)));
            }
        }

        private bool NumberSeparatorCommandCanExecute(object param)
        {
            return Formula.Length > 0;
        }

        private void NumberSeparatorCommandCommandExecute(object param)
        {
            // The separator from the command parameter is appended as is, with no blank, so it
            // joins the number just typed.
            var s = (string)param;
            AddToFormula(s);
        }
        #endregion

        #region OkCommand

        public System.Windows.Input.ICommand OkCommand
        {
            get
            {
                return okCommand ?? (okCommand = new RelayCommand(
                     param => this.OkCommandCommandExecute(param),
                     param => this.OkCommandCanExecute(param)));
            }
        }

        private bool OkCommandCanExecute(object param)
        {
            // The command itself never disables OK; UserInputCompleted is the property that
            // reports whether a name and a formula are present.
            return true;
        }

        private void OkCommandCommandExecute(object param)
        {
            // Falls back to NoUnit when no unit is selected or the selected text is not one of the
            // dictionary's names.
            var unit = Unit.NoUnit;
            if (SelectedUnitItem != null && _unitDictionary.ContainsKey(SelectedUnitItem))
            {
                unit = _unitDictionary[SelectedUnitItem];
            }

            if (ModeRedefineComputedChannels)
            {
                if (SelectedComputedChannel != null)
                {
                    // In redefine mode the existing channel's name is kept and any typed name is
                    // overwritten; with no channel selected nothing is saved, but the dialog still
                    // closes and resets.
                    NameOfNewChannel = SelectedComputedChannel.Name;
                    model.UpdateComputedChannelInProtocol(SelectedComputedChannel, NameOfNewChannel, Formula, unit, protocol);
                }
            }
            else
            {
                model.CreateComputedChannelAndAddToProtocol(NameOfNewChannel, Formula, unit, protocol);
            }            
            IsOpen = false;
            ClearUiProperties();
        }
        #endregion

        #endregion Commands

        #region Properties

        public string DecimalSeparator 
        {
            get
            {
              // Read on every access, so a change of UI culture takes effect without recreating
              // the view model.
              return CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator;
            }
        }

        private string formula = string.Empty;

        public string Formula
        {
            get
            {
                return formula;
            }
            set
            {
                if (formula != value)
                {
                    formula = value;
                    OnPropertyChanged(() => Formula);
                    // Both flags are computed from Formula, so their bindings must be told to
                    // re-read them on every change.
                    OnPropertyChanged(() => UserInputCompleted);
                    OnPropertyChanged(() => AddChannelEnabled);
                }
            }
        }

       
        public bool IsOpen
        {
            get
            {
                return isOpen;
            }
            set
            {
                if (isOpen != value)
                {
                    // Only on a closed-to-open transition: clearing the picked channel lets the
                    // user pick the same channel again in the new session and still have the
                    // setter append it.
                    if (!isOpen && value)
                    {
                        SelectedChannel = null;
                    }
                
                    isOpen = value;
                    
                    OnPropertyChanged(() => IsOpen);
                }
            }
        }
        
        public bool ModeRedefineComputedChannels
        {
            get
            {
                return _modeRedefineComputedChannels;
            }
            // With no equality check every assignment runs its side effects: true rebuilds the
            // list and reloads the last channel, while false clears only the formula and leaves
            // name and unit as they were.
            set
            {
                if (value)
                {
                    CreateComputedChannelsCollection();
                }
                else
                {
                    Formula = "";
                }
                
                _modeRedefineComputedChannels = value;
                OnPropertyChanged(() => ModeRedefineComputedChannels);
            }
        }

        ObservableCollection<IComputedChannel> computedChannels = new ObservableCollection<IComputedChannel>();
     
        public IComputedChannel SelectedComputedChannel
        {
            get
            {
                return selectedComputedChannel;
            }
            set
            {
                // A non-null channel loads its name, formula and unit into the editor; null clears
                // them and also empties ComputedChannels through ClearUiProperties.
                if (value != selectedComputedChannel)
                {
                    selectedComputedChannel = value;

                    if (value != null)
                    {
                        SetUiProperties(value);
                    }
                    else
                    {
                        ClearUiProperties();
                    }

                    OnPropertyChanged(() => SelectedComputedChannel);
                }
            }
        }

        public ObservableCollection<IComputedChannel> ComputedChannels
        {
            get
            {
                return computedChannels;
            }
            set
            {
                if (computedChannels != value)
                {
                    computedChannels = value;
                    OnPropertyChanged(() => ComputedChannels);
                }
            }
        }

        private string _nameOfNewChannel = string.Empty;
        
        public string NameOfNewChannel
        {
            get
            {
               return _nameOfNewChannel;
            }
            set
            {
                if (_nameOfNewChannel != value)
                {
                    // UserInputCompleted depends on the name too, so it is re-announced with it.
                    _nameOfNewChannel = value;
                    OnPropertyChanged(() => NameOfNewChannel);
                    OnPropertyChanged(() => UserInputCompleted);
                }
            }
        }

        public bool UserInputCompleted
        {
            get
            {
                // Whitespace counts as input here, unlike in AddChannelEnabled; e.g. formula "5"
                // with an empty name gives false.
                return Formula.Length > 0 && NameOfNewChannel.Length > 0;
            }
        }

        public bool AddChannelEnabled
        {
            get
            {
                // A channel may be added only to an empty formula or right after an operator: "12
                // + " trims to "12 +" and gives true, while "#A" or "12" gives false. The trim is
                // needed because operators are followed by a blank, and the whitespace check runs
                // first so Last() never sees an empty string.
                if (string.IsNullOrWhiteSpace(Formula) || IsLastTokenCompatibelToChannels(Formula.Trim()))
                {
                    return true;
                }
                
                return false;
                
            }
        }

        private bool IsLastTokenCompatibelToChannels(string strFormula)
        {
            bool isOperator = false;                        
            // Only the final character is examined, so the argument must be non-empty, which
            // AddChannelEnabled ensures.
            switch (strFormula.Last())
            {
                case '+':
                case '-':
                case '*':
                case '/':
                    isOperator = true;
                    break;

                    default:
                    isOperator = false;
                    break;
            }
            return isOperator;
        }
   
        public ObservableCollection<IChannel> Channels
        {
            get
            {
                return channels;
            }
            set
            {
                if (channels != value)
                {
                    channels = value;
                    OnPropertyChanged(() => Channels);
                }
            }
        }

        public IChannel SelectedChannel
        {
            get
            {
                return selectedChannel;
            }
            set
            {
                if (selectedChannel != value)
                {
                    selectedChannel = value;
                    OnPropertyChanged(() => SelectedChannel);
                    // The channel is appended only when the selection changes to a non-null value;
                    // setting null, as IsOpen does, appends nothing.
                    if (SelectedChannel != null)
                    {
                        AddSelectedChannelToFormula(SelectedChannel.UniqueName);
                    }
                }
            }
        }

        private void AddSelectedChannelToFormula(string selectedChannelName)
        {
            // Puts a blank in front when needed and none after, so "12 + " with channel A becomes
            // "12 + #A"; the channel's UniqueName is used here.
            string channelToAdd = ChannelPrefix + selectedChannelName;

            if (!Formula.EndsWith(" "))
            {
                channelToAdd = DefaultUnitString + channelToAdd;
            }
            AddToFormula(channelToAdd);
        }    

        ObservableCollection<string> units = new ObservableCollection<string>();
        public ObservableCollection<string> Units
        {
            get
            {
                return units;
            }
            set
            {
                if (units != value)
                {
                    units = value;
                    OnPropertyChanged(() => Units);
                }
            }
        }

        public string SelectedUnitItem
        {
            get
            {
                return _selectedUnitItem;
            }
            set
            {
                // Assigned without an equality check or validation; any text is accepted, and OK
                // maps unknown text to NoUnit.
                _selectedUnitItem = value;
                OnPropertyChanged(() => SelectedUnitItem);
            }
        }
        #endregion

        #region Localize
        public LocalizerClass localize
        {
            get;
            private set;
        }
        #endregion
     
        #region Helper-Methods

        private void AddToFormula(string str)
        {
            // Goes through the Formula setter, so each append raises the formula and derived-flag
            // notifications.
            Formula += str;
        }

        private void ClearUiProperties()
        {
            Formula = string.Empty;
            NameOfNewChannel = string.Empty;
            // The blank entry maps to NoUnit.
            SelectedUnitItem = DefaultUnitString;
            // ComputedChannels is emptied as well and is refilled when redefine mode is switched
            // on again.
            ComputedChannels.Clear();
        }

        private void SetUiProperties(IComputedChannel value)
        {
            NameOfNewChannel = value.Name;
            Formula = value.Formula;
            // A unit whose localized name is not in the dictionary, such as one with an empty
            // name, is shown as the blank no-unit entry.
            var unitName = UnitName.GetLocalizedName(value.Unit);
            if (_unitDictionary.ContainsKey(unitName))
            {
                SelectedUnitItem = unitName;
            }
            else
            {
                SelectedUnitItem = DefaultUnitString;
            }
        }

        private void DeleteLastChannelInFormula()
        {
            // Cuts from the last # to the end: "12 + #A" becomes "12 + ".
            int startIndex = Formula.LastIndexOf(ChannelPrefix);

            if (startIndex >= 0)
            {
                Formula = Formula.Remove(startIndex);
            }             
        }

        private void DeleteInFormula()
        {
            // Trailing blanks are dropped first so the last real token is examined, and again at
            // the end so a non-empty result does not end in a blank. For example, "12 + " becomes
            // "12", "12 + #A" becomes "12 +", and "123" becomes "12".
            Formula = Formula.TrimEnd();
            if (Formula.Length > 0)
            {
                if (LastOperandIsChannel())
                {
                    DeleteLastChannelInFormula();
                }
                else
                {
                    Formula = Formula.Remove(Formula.Length - 1);
                }
                Formula = Formula.TrimEnd();
            }
        }

        private bool LastOperandIsChannel()
        {
            bool isChannel = false;
            int positionLastSpace;
            // The last operand starts after the last blank, or at index 0 when there is none
            // because LastIndexOf returns -1; e.g. "12 + #A" gives position 5, where # is found.
            // The length check skips a formula that ends in a blank.
            positionLastSpace = Formula.LastIndexOf(DefaultUnitString) + 1;

            if (Formula.Length > positionLastSpace)
            {
                isChannel = Formula.Substring(positionLastSpace, ChannelPrefix.Length) == ChannelPrefix;
            }
            return isChannel;
        }

        #endregion
    }
}
