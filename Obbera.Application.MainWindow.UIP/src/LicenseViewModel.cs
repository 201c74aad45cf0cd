/*
 * Backs the license prompt: four key groups, focus flags that move typing from group to group, and
 * an info text picked from localized resources by LicenseType. LicenseManager sets DaysRemaining
 * and LicenseType and supplies the OK command. The preview key handlers filter keystrokes and pass
 * focus on once a group holds four characters. Cancel ends the process only when the prompt is for
 * an expired demo.
 */
using System;

using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Resources;

using System.Windows.Input;
using Solrolin.Framework.WPF.Commands;
using Solrolin.Framework.WPF.ViewModels;
using Obbera.Base;

using Obbera.Application.MainWindow.Interfaces;
using Obbera.DataAccess.Interfaces;
using Obbera.Modules.Interfaces;

namespace Obbera.Application.MainWindow
{
    public class LicenseViewModel : ViewModel, ILicenseViewModel, ILocalizeSupport
    {
         /// <summary>
         /// Read from the provider once in the constructor; it selects the welcome text variant.
         /// </summary>
         ProgramType ProgramType
        {
            get; set;
        }

         private readonly ILicenseRelatedConfig _config;
        
        private readonly ResourceManager _rm;
        private readonly LocalizerClass _localizer;
        public LocalizerClass localize
        {
            get { return _localizer; }
        }

        public LicenseViewModel(IProgramTypeProvider progProvider, ILicenseRelatedConfig config)
        {
            _config = config;
            // Resources come from the assembly of the runtime type, and the localize indexer used
            // by the LicenseType setter wraps them.
            _rm = new ResourceManager("Obbera.Application.MainWindow.UIP.Obbera.Application.MainWindow.UIP",  base.GetType().Assembly);
            _localizer = new LocalizerClass(_rm);
            // Defaults to Expired, so a Cancel before LicenseType is assigned still ends a demo
            // session.
            _actualLicenseType = LicenseType.Expired;
            ProgramType = progProvider.ProgramType;
           
            // Groups start empty, not null, because the key handlers and the OK command read their
            // Length.
            _licenseOne = "";
            _licenseTwo = "";
            _licenseThree = "";
            _licenseFour = "";
            _infoText="";

            FocusTextOne = true;
        }

        /// <summary>
        /// Rejected keys are marked handled so the text box drops them. Once the group holds four
        /// characters, focus passes to the second group.
        /// </summary>
        public void OnLicenseOnePreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (!IsKeyValidDecimalInput(LicenseOne, e.Key, false))
            {
                e.Handled = true;
                return;
            }

            if (LicenseOne.Length == 4)
            {
                FocusTextOne = false;
                FocusTextTwo = true;
            }
        }

        public void OnLicenseTwoPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (!IsKeyValidDecimalInput(LicenseTwo, e.Key, false))
            {
                e.Handled = true;
                return;
            }

            if (LicenseTwo.Length == 4)
            {
                FocusTextTwo = false;
                FocusTextThree = true;
            }
        }

        public void OnLicenseThreePreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (!IsKeyValidDecimalInput(LicenseThree, e.Key, false))
            {
                e.Handled = true;
                return;
            }

            if (LicenseThree.Length == 4)
            {
                FocusTextThree = false;
                FocusTextFour = true;
            }
        }

        /// <summary>
        /// The last group has no next field, so once it is full its flag is cleared and the key is
        /// marked handled.
        /// </summary>
        public void OnLicenseFourPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (!IsKeyValidDecimalInput(LicenseFour, e.Key, false))
            {
                e.Handled = true;
                return;
            }

            if (LicenseFour.Length == 4)
            {
                FocusTextFour = false;
                e.Handled = true;
            }
        }


        /// <summary>
        /// Accepts backspace, tab and digit keys from either row or the numpad. A decimal key is
        /// accepted only if the text lacks the current culture's separator, and minus only into
        /// empty text when unsignedOnly is false. All handlers pass false.
        /// </summary>
        private bool IsKeyValidDecimalInput(string text, Key currentKey, bool unsignedOnly)
        {
            bool bLastChar = false;

            if (text.Length == 0)
                bLastChar = true;

            // backspace is always ok
            if (currentKey == Key.Back)
                return true;

            // Checked after backspace, so a field of five or more characters can still be
            // shortened but not extended.
            if (text.Length >= 5)
                return false;

            if ((currentKey == Key.Decimal) ||
                (currentKey == Key.OemComma) ||
                (currentKey == Key.OemPeriod))
            {
                if (text.IndexOf(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator) >= 0)
                    return false;

                return true;
            }

            if (currentKey == Key.Subtract)
            {
                if (!bLastChar || unsignedOnly)
                    return false;

                return true;
            }

            if (currentKey == Key.Tab)
                return true;

            if ((((currentKey >= Key.D0) && (currentKey <= Key.D9)) ||
                    ((currentKey >= Key.NumPad0) && (currentKey <= Key.NumPad9))))
                return true;

            return false;
        }

        /// <summary>
        /// Ends the application when no valid license is present.
        /// </summary>
        private static void KillProcessMissingLicense()
        {
            System.Diagnostics.Process executable = System.Diagnostics.Process.GetCurrentProcess();
            executable.Kill();
            throw new SystemException("License key is missing or invalid");
        }

        public ICommand OK
        {
            get;
            set;
        }

        /// <summary>
        /// For a Welcome or Update prompt, or once IsDemo is false, Cancel does nothing here.
        /// </summary>
        public void OnLicenseCancelClicked()
        {
            if (_actualLicenseType == LicenseType.Expired && _config.IsDemo)
                KillProcessMissingLicense();
        }

        /// <summary>
        /// Write-only: assigning it records the type and sets InfoText. The Update text replaces
        /// "#" in the days template with DaysRemaining, so 12 days puts "12" in its place.
        /// </summary>
        public LicenseType LicenseType
        {
            set
            {
                _actualLicenseType = value;

                switch (_actualLicenseType)
                {
                    case LicenseType.Welcome:
                        switch (ProgramType)
                        {
                            case ProgramType.EasyClimate:
                                InfoText = localize["WelcomeLicenseEasyClimate.Text"];
                                break;
                            case ProgramType.EasyKool:
                                InfoText = localize["WelcomeLicenseEasyKool.Text"];
                                break;
                            // Program types other than the two named use the generic welcome text.
                            default:
                                InfoText = localize["WelcomeLicense.Text"];
                                break;
                        }
                        break;
                    case LicenseType.Expired:
                        InfoText = localize["ExpiredLicense.Text"];
                        break;
                    case LicenseType.Update:
                        InfoText = localize["Info.UpdateLicense.Text"] + " " + 
                            localize["Info.DaysRemaining.Text"].Replace("#", DaysRemaining.ToString());
                        break;
                    // Unrecognized values keep the previous InfoText.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Each group setter raises change notification for the bound field; LicenseManager's OK
        /// command reads all four groups.
        /// </summary>
        private string _licenseOne;
        public string LicenseOne
        {
            get { return _licenseOne; }
            set
            {
                _licenseOne = value;
                NotifyPropertyChanged("LicenseOne");
            }
        }

        private string _licenseTwo;
        public string LicenseTwo
        {
            get { return _licenseTwo; }
            set
            {
                _licenseTwo = value;
                NotifyPropertyChanged("LicenseTwo");
            }
        }

        private string _licenseFour;
        public string LicenseFour
        {
            get { return _licenseFour; }
            set
            {
                _licenseFour = value;
                NotifyPropertyChanged("LicenseFour");
            }
        }

        private string _licenseThree;
        public string LicenseThree
        {
            get { return _licenseThree; }
            set
            {
                _licenseThree = value;
                NotifyPropertyChanged("LicenseThree");
            }
        }

        /// <summary>
        /// ForceFocus in ObberaFocusManager reacts only to a change from false to true, so a flag
        /// must be cleared before it can move focus again.
        /// </summary>
        private bool _focusTextOne;
        public bool FocusTextOne
        {
            get { return _focusTextOne;}
            set
            {
                _focusTextOne = value;
                NotifyPropertyChanged("FocusTextOne");
            }
        }
        private bool _focusTextTwo;
        public bool FocusTextTwo
        {
            get { return _focusTextTwo; }
            set
            {
                _focusTextTwo = value;
                NotifyPropertyChanged("FocusTextTwo");
            }
        }
        private bool _focusTextThree;
        public bool FocusTextThree
        {
            get { return _focusTextThree;}
            set
            {
                _focusTextThree = value;
                NotifyPropertyChanged("FocusTextThree");
            }
        }
        private bool _focusTextFour;
        public bool FocusTextFour
        {
            get { return _focusTextFour; }
            set
            {
                _focusTextFour = value;
                NotifyPropertyChanged("FocusTextFour");
            }
        }

        private LicenseType _actualLicenseType;
        /// <summary>
        /// Gives internal code read access to the type last assigned through LicenseType, which has
        /// no getter.
        /// </summary>
        internal LicenseType ActualLicenseType
        {
            get { return _actualLicenseType; }
            set { _actualLicenseType = value; }
        }


        /// <summary>
        /// Must be assigned before LicenseType for the Update text to show the right count.
        /// </summary>
        public int DaysRemaining
        {
            get; set;
        }

        /// <summary>
        /// Raises change notification so the prompt's message updates when LicenseType is set.
        /// </summary>
        private string _infoText;
        public string InfoText
        {
            get { return _infoText; }
            set
            {
                _infoText = value;
                NotifyPropertyChanged("InfoText");
            }
        }
    }
}
