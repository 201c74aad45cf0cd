/*
 * LanguageInfoItem is one bindable list entry with a neutral name, a native name and a flag image.
 * LanguageViewModel lists the languages a device supports and writes the chosen one back when
 * Apply runs. FillAllList rebuilds the list from the device whenever the tab is shown, or when a
 * connection arrives while it is shown, and selects the device's current language through
 * LanguageIndex. A user change to LanguageIndex marks the view dirty and raises OnValuesChanged;
 * Apply writes only while the view is dirty and connected.
 */
namespace Obbera.Modules.Instrument.TabPagesConfiguration
{
    #region usings

        using System;
        using System.Collections.ObjectModel;
        using System.ComponentModel;
        using System.ComponentModel.Composition;
        using System.Resources;
        using System.Windows;
        using System.Windows.Media;
        using System.Windows.Media.Imaging;

        using Common.Logging;

        using Obbera.Base;
        using ElnoRex.Interfaces;
        using Obbera.Modules.Instrument.Interfaces;
        using Obbera.Modules.Interfaces;

    #endregion

    /// <summary>
    /// Each setter raises PropertyChanged so a bound list entry refreshes.
    /// </summary>
    public class LanguageInfoItem : ViewModelBase
    {
        #region Fields

        private string?  _DisplayName;

        private string?  _NativeName;

        private ImageSource? _imageSource;

        #endregion
        #region Properties

        public string? DisplayName
        {
            get => _DisplayName;
            set
            {
                _DisplayName = value; OnPropertyChanged("DisplayName");
            }
        }

        public string? NativeName
        {
            get => _NativeName;
            set
            {
                _NativeName = value; OnPropertyChanged("NativeName");
            }
        }

        public ImageSource? ImageSource
        {
            get => _imageSource;
            set
            {
                _imageSource = value; OnPropertyChanged("ImageSource");
            }
        }
        #endregion
    }

    [Export(typeof(IConfigurationViewModel))]
    [ExportMetadata("ID", "Language")]
    [ExportMetadata("RequiredInterfaces", new Type[] { typeof(ILanguage) })]
    public sealed class LanguageViewModel : BaseConfigurationViewModel
    {
        #region Logging

        // Used to record flag images that fail to load.
        private static readonly ILog Log = LogManager.GetCurrentClassLogger();

        #endregion

        public LanguageViewModel() : base(ResourceHandler.GetResourceManager())
        {
            ObberaTabItem = new GalteDor.ObberaTabItem { Header = localize["Tab.Language.Text"] };

            _readingData = false;
            _isThisViewDirty = false;

            Language view = new Language();
            view.DataContext = this;
            this.ObberaTabItem.Content = view;

            // Created once; FillAllList clears and refills this same instance rather than
            // replacing it.
            Languages = new ObservableCollection<LanguageInfoItem>();
            
            InfoText = localize["Info.DeviceLanguage.Text"];

        }


        #region overrides

        // Same casts as the other tabs: null from the getter for a non-IDevice object,
        // InvalidCastException from the setter for a device without ILanguage.
        public override IDevice Device
        {
            get { return _language as IDevice; }
            set { _language = (ILanguage)value; }
        }


        // Returns true without touching the device when nothing changed. When disconnected it
        // returns false and keeps the view dirty, so a later Apply can write the pending choice.
        // The language array is read again here; an index past its end, e.g. 3 with three
        // languages, writes nothing yet still reports success.
        public override bool Apply()
        {
            if (_isThisViewDirty == false)
            {
                return true;
            }

            if (_connected == false)
            {
                return false;
            }

            DeviceLanguage[] possibleLangs = _language.PossibleLanguages;
            if (LanguageIndex < possibleLangs.Length)
            {
                _language.Language = possibleLangs[LanguageIndex];
            }

            _isThisViewDirty = false;
            return true;
        }

        // Disconnecting only records the state and keeps the current list.
        public override bool Connected
        {
            set
            {
                _connected = value;
                if (value == false)
                {
                    return;
                }

                if (ObberaTabItem.IsSelected == true)
                {
                    FillAllList();
                }
            }
        }

        // Every time this tab becomes selected the list is rebuilt from the device.
        public override int SelectedIndex
        {
            set
            {
                if (value == ObberaTabItem.TabIndex)
                {
                    FillAllList();
                }
            }
        }
        #endregion

        #region private functions
        // _readingData keeps LanguageIndex from raising OnValuesChanged while the list is filled.
        // The LanguageIndex setter still marks the view dirty, which is why the flag is cleared
        // again at the end. If the device's current language is not in the list, LanguageIndex
        // keeps its old value.
        private void FillAllList()
        {
            if (_connected == false)
            {
                return;
            }

            _readingData = true;

            this.Languages.Clear();
            DeviceLanguage[] possibleLangs = _language.PossibleLanguages;
            DeviceLanguage actLanguage = _language.Language;
            for (int i = 0; i < possibleLangs.Length; ++i)
            {
                LanguageInfoItem lii = new LanguageInfoItem();
                // Both names use the key "Language.<enum name>.Text": the display name from the
                // neutral resources, the native name from the current culture.
                lii.DisplayName = Localize.GetNeutralText(ResourceHandler.GetResourceManager(), "Language." + possibleLangs[i].ToString() + ".Text");
                lii.NativeName = localize["Language." + possibleLangs[i].ToString() + ".Text"];
                // A flag image that cannot be created is logged at Info level, and the entry is
                // still added without an image.
                try
                {
                    lii.ImageSource = new BitmapImage(new Uri(@"pack://application:,,,/Obbera.Modules.Instrument;component/flags/" + possibleLangs[i].ToString() + ".png", UriKind.RelativeOrAbsolute));

                }
                catch (Exception ex)
                {
                    Log.Info(m => m("{0}", ex.Message));
                }
                Languages.Add(lii);

                if (actLanguage == possibleLangs[i])
                {
                    LanguageIndex = i;
                }
            }


           _readingData = false;
            _isThisViewDirty = false;

        }
        #endregion

        #region Bindings

        public ObservableCollection<LanguageInfoItem>? Languages
        {
            get => _languages;
            set
            {
                _languages = value; OnPropertyChanged("Languages");
            }
        }

        // Every set marks the view dirty, including those made during FillAllList, which clears
        // the flag afterwards.
        public int LanguageIndex
        {
            get => _languageIndex;
            set
            {
                _languageIndex = value;
                OnPropertyChanged("LanguageIndex");
                if (_readingData == false)
                {
                    OnValuesChanged();
                }
                _isThisViewDirty = true;
            }
        }

        // False when there is no device object; otherwise true for every device type except
        // obsator.
        public bool IsRealDevice
        {
            get
            {
                if (Device == null)
                {
                    return false;
                }

                return Device.DeviceType != DeviceType.obsator;
            }
        }
        #endregion

        #region fields

        private ILanguage? _language;
        private bool _connected;
        private bool _readingData;
        private bool _isThisViewDirty;

        private ObservableCollection<LanguageInfoItem>? _languages;
        private int _languageIndex;

        #endregion
    }
}
