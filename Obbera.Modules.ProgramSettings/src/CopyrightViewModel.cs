using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Reflection;
using System.Diagnostics;
using System.Globalization;
using NValidate.Framework;
using GalteDor;
using Obbera.Base;
using Obbera.Modules.Interfaces;
using Obbera.Base.Mapi;
using System.Windows.Input;
using Obbera.DataAccess.Interfaces;
using Obbera.Application.Interfaces;

namespace Obbera.Modules.ProgramSettings
{
    public class CopyrightViewModel : ObberaPage
    {
        #region fields

        private readonly IApplicationConfig _applicationConfig;
        private string _programName;
        private string _programVersion;
        private string _buildVersion;
        private ICommand _homepageCmd;
        private ICommand _emailCmd;

        #endregion

        #region Constructor

        /// <summary>
        /// Commands are created before the data context is set because CreateCommandProperties
        /// writes the fields directly without raising change notifications, so bindings must see
        /// the finished commands on their first read.
        /// </summary>
        public CopyrightViewModel(IApplicationConfig applicationConfig): base(ResourceHandler.GetResourceManager())
        {
            _applicationConfig = applicationConfig;

            //Copyright
            Page = new Copyright(); //Define the obberaPage as ControlInside
            CreateCommandProperties();
            Page.DataContext = this;
        }

        #endregion

        #region public methods

        public override string GetCategory()
        {
            return localize["CategoryInfo"];
        }
        
        public override string GetName()
        {
            return localize["Name.Copyright.Text"];
        }

        public override ImageSource GetImageSource()
        {
            return base.GetImageSource("NavigationIconCopyright");
        }

        public override int GetIndex()
        {
            return 9400;
        }

        #endregion

        #region PreviewPage

        public override string PreviewHeader(string applicationName)
        {
            return localize["Preview.Copyright.Header"];
        }

        public override string PreviewText(string applicationName)
        {
            return localize["Preview.Copyright.Help1"] + " " + localize["Preview.Copyright.Help2"];
        }

        public override ImageSource PreviewImage(string applicationName)
        {
            // The image name carries the application name as a suffix, giving each application its
            // own preview picture in the component's images folder.
            Uri oUri = new Uri("pack://application:,,,/Obbera.Modules.ProgramSettings;component/images/PreviewCopyright" + applicationName + ".png", UriKind.RelativeOrAbsolute);
            try
            {
                return new BitmapImage(oUri);
            }
            catch
            {
                // If creating the bitmap for the suffixed name throws, the generic preview image
                // without a suffix is returned instead.
                return new BitmapImage(new Uri("pack://application:,,,/Obbera.Modules.ProgramSettings;component/images/PreviewCopyright.png", UriKind.RelativeOrAbsolute));
            }

        }
        #endregion

        #region override methods
        
        public override void ActivateWPF(System.Windows.Controls.Frame frame, IDatabase database, object parameter = null)
        {
            ProgramName = _applicationConfig.ApplicationNameLong;
            FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetAssembly(this.GetType()).Location);
            // The product version parts are read as year, month and day; new DateTime throws
            // ArgumentOutOfRangeException when they do not form a valid calendar date, such as a
            // minor part of 0 or 13.
            int year = versionInfo.ProductMajorPart;
            int month = versionInfo.ProductMinorPart;
            int day = versionInfo.ProductBuildPart;
            DateTime dateOfBuild = new DateTime(year, month, day);

            // The short date pattern of the current culture is used, so the label follows the
            // user's regional settings.
            string date = dateOfBuild.ToString("d", DateTimeFormatInfo.CurrentInfo);

            // Placeholder #1 in the localized label is replaced by the private (fourth) file
            // version part and #2 by the formatted build date.
            BuildVersion = localize["Label.BuildVersion.Text"].Replace("#1", versionInfo.FilePrivatePart.ToString()).Replace("#2", date);
            
            frame.Navigate(Page);
        }

        public override bool Deactivate()
        {
            return true;
        }
        #endregion

        #region properties

        public string ProgramName
        {
            get { return _programName; }
            set
            {
                _programName = value;
                OnPropertyChanged("ProgramName");
            }
        }

        public string ProgramVersion
        {
            get { return _programVersion; }
            set
            {
                _programVersion = value;
                OnPropertyChanged("ProgramVersion");
            }
        }

        public string BuildVersion
        {
            get { return _buildVersion; }
            set
            {
                _buildVersion = value;
                OnPropertyChanged("BuildVersion");
            }
        }

        public ICommand HomepageCmd
        {
            get { return _homepageCmd; }
            set
            {
                _homepageCmd = value;
                OnPropertyChanged("HomepageCmd");
            }
        }

        /// <summary>
        /// Launches whatever string the command parameter holds as a process file name; disposing
        /// the Process object afterwards releases only the object, and the started program keeps
        /// running.
        /// </summary>
        private static void Homepage(object parameter)
        {
            Demand.That(parameter, "parameter").IsNotNull();
            
            using (Process myProcess = new Process())
            {
                myProcess.StartInfo.FileName = (string)parameter;
                myProcess.Start();
            }
        }

        public ICommand EmailCmd
        {
            get { return _emailCmd; }
            set
            {
                _emailCmd = value;
                OnPropertyChanged("EmailCmd");
            }
        }

        /// <summary>
        /// Hands the address in the parameter to the Mapi helper's mailto; a false result shows the
        /// localized error with code 19010.
        /// </summary>
        private void Email(object parameter)
        {
            Demand.That(parameter, "parameter").IsNotNull();

            if (Mapi.mailto((string) parameter) == false)
            {
                ErrorBox.ShowError(localize.ResourceManager, 19010);
            }

        }
        #endregion

        /// <summary>
        /// Assigns the backing fields, not the properties, so no PropertyChanged is raised.
        /// </summary>
        private void CreateCommandProperties()
        {
            _homepageCmd = new RelayCommand(new Action<object>(Homepage));
            _emailCmd = new RelayCommand(new Action<object>(Email));
        }

    }
}
