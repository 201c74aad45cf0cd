/*
 * Backs a WPF page that lists report templates, previews the selected one and lets the user open,
 * create, rename or delete templates. ActivateWPF loads the template list into _listReport, a
 * FieldList that pairs a display text with a template key, and setting IsPrintReport copies the
 * display texts into AvailableTemplates. Changing SelectedReportTemplate reloads the preview in
 * the design control. Ok, Delete and Rename map the selected display text back to its key by
 * scanning _listReport. Ok and New pass a key on through OnLinkModul, while Delete and Rename
 * change the report table, the machine config and _listReport, then refill the list. ActivateWPF
 * must run before any selection or command, because those read _database and _listReport.
 */
#region Using Directives

using System;
using System.Resources;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Input;

using Obbera.Base;
using Obbera.DataAccess.Interfaces;
using Obbera.Modules.Interfaces;
using Obbera.Report;

using System.Collections.ObjectModel;
using Obbera.DB;
using ElnoRex;

#endregion

namespace Obbera.Modules.Reporting
{
    using Report = Obbera.Report.TReport;
    using Config = Obbera.DB.Config;

    public class ReportTemplateSelectorViewModel : ObberaPage
    {
        #region Fields

        private readonly ProgramType _programType;
        
        /// <summary>
        /// Set by ActivateWPF and null until then; every database call in this class reads it.
        /// </summary>
        private IDatabase _database;

        /// <summary>
        /// FillListWithAvailableTemplates handles only ReportType.PrintReport; any other value
        /// leaves the list empty.
        /// </summary>
        private ReportType _reportType;

        /// <summary>
        /// Filled in ActivateWPF. GetField(i) gives the display text shown in AvailableTemplates
        /// and GetFieldName(i) gives the key used to read, delete or rename the template. For user
        /// templates the key has the form MeasureData.10003, as built by New.
        /// </summary>
        private FieldList _listReport;

        /// <summary>
        /// Preview control taken from the page; the constructor turns editing off, so it only
        /// displays.
        /// </summary>
        private readonly TDesignControl _designControl;

        private string _infoText;

        /// <summary>
        /// Index into AvailableTemplates, or -1 when nothing is selected; CanOk, Ok, Delete and
        /// Rename test it before indexing.
        /// </summary>
        private int _selectedReportTemplate = -1;

        private bool _isPrintReport = true;
        
        private ICommand _okCmd;
        private ICommand _newCmd;
        private ICommand _renameCmd;
        private ICommand _deleteCmd;

        #endregion

        #region Constructors

        public ReportTemplateSelectorViewModel(IProgramTypeProvider progProvider)
            : base(new ResourceManager("Obbera.Modules.Reporting.Obbera.Modules.Reporting", typeof(ReportDesignerViewModel).Assembly))
        {
            _programType = progProvider.ProgramType;

            // DataContext is this view model, so the page binds to the properties and commands
            // below.
            ReportTemplateSelector page = new ReportTemplateSelector {DataContext = this};
            Page = page;
            _designControl = page.ReportDesignControl;
            _designControl.EditEnabled = false;

            CreateCommandProperties();
            AvailableTemplates = new ObservableCollection<string>();
        }

        #endregion

        #region Properties

        public string InfoText
        {
            get { return _infoText; }
            set
            {
                _infoText = value;
                OnPropertyChanged("InfoText");
            }
        }

        public int SelectedReportTemplate
        {
            get { return _selectedReportTemplate; }
            set
            {
                _selectedReportTemplate = value;
                OnPropertyChanged("SelectedReportTemplate");
                // Every assignment, even of the same index, reloads the preview.
                UpdateReportDesign();
            }
        }

        public ObservableCollection<string> AvailableTemplates { get; private set; }

        public bool IsPrintReport
        {
            get { return _isPrintReport; }
            set
            {
                // Stores the value, then sets the report type to PrintReport and refills the list;
                // the refill resets the selection to entry 0, or to -1 when the list is empty.
                _isPrintReport = value;
                _reportType = ReportType.PrintReport;
                FillListWithAvailableTemplates();
                OnPropertyChanged("IsPrintReport");
            }
        }

        public ICommand OkCmd
        {
            get
            {
                return _okCmd;
            }
            set
            {
                _okCmd = value;
                OnPropertyChanged("OkCmd");
            }
        }

        public ICommand NewCmd
        {
            get
            {
                return _newCmd;
            }
            set
            {
                _newCmd = value;
                OnPropertyChanged("NewCmd");
            }
        }
        public ICommand RenameCmd
        {
            get
            {
                return _renameCmd;
            }
            set
            {
                _renameCmd = value;
                OnPropertyChanged("RenameCmd");
            }
        }
        public ICommand DeleteCmd
        {
            get
            {
                return _deleteCmd;
            }
            set
            {
                _deleteCmd = value;
                OnPropertyChanged("DeleteCmd");
            }
        }

        #endregion

        #region IObberaPage

        public override string PreviewHeader(string applicationName)
        {
            return localize["Preview.ReportDesigner.Header"];
        }

        public override string PreviewText(string applicationName)
        {
            return localize["Preview.ReportDesigner.Help1"] + " " + localize["Preview.ReportDesigner.Help2"];
        }

        public override bool IsChildModul()
        {
            return base.IsChildModul();
        }
        
        public override ImageSource PreviewImage(string applicationName)
        {
            return new BitmapImage(new Uri("pack://application:,,,/Obbera.Modules.Reporting;component/images/PreviewReportDesigner.png", UriKind.RelativeOrAbsolute));
        }

        public override void ActivateWPF(Frame frame, IDatabase database, object parameter = null)
        {
            NValidate.Framework.Demand.That(frame, "frame").IsNotNull();
            NValidate.Framework.Demand.That(database, "database").IsNotNull();

            // Order matters: _database and _listReport are set before IsPrintReport, whose setter
            // fills AvailableTemplates from _listReport and loads the preview from _database. The
            // page is navigated to only after that.
            _database = database;

            InfoText = localize["Info.ReportTemplate.Text"];

            var report = new Report(_database, _programType);

            _reportType = ReportType.PrintReport;
            var list = report.AvailableTemplates();

            // Converts the raw template list into display texts using the machine config and
            // program type; all later lookups scan this result.
            _listReport = MeasureTypes.ChangeToString(list, new Config(_database), _programType, _database);

            IsPrintReport = true;

            frame.Navigate(Page);
        }

        public override string GetCategory()
        {
            return localize["Category.Settings.Text"];
        }

        public override string GetName()
        {
            return localize["Name.ReportDesigner.Text"];
        }

        public override ImageSource GetImageSource()
        {
            return GetImageSource("NavigationIconFormularDesigner");
        }

        public override int GetIndex()
        {
            return 9100;
        }

        public override bool Deactivate()
        {
            return true;
        }

        #endregion

        #region Pivate Methods

        /// <summary>
        /// Rebuilds AvailableTemplates from _listReport in list order. It then always assigns
        /// SelectedReportTemplate, so the first template is previewed, or the preview is cleared
        /// when the list is empty.
        /// </summary>
        private void FillListWithAvailableTemplates()
        {
            AvailableTemplates.Clear();

            switch (_reportType)
            {
                case ReportType.PrintReport:
                    for (int i = 0; i < _listReport.Count; i++)
                        AvailableTemplates.Add(_listReport.GetField(i));
                    break;
            }

            if (AvailableTemplates.Count > 0)
                SelectedReportTemplate = 0;
            else
                SelectedReportTemplate = -1;
        }

        private void UpdateReportDesign()
        {
            // Cleared first so that an empty selection or a failed read leaves an empty preview
            // rather than the previous template.
            _designControl.Report = null;

            if (_selectedReportTemplate < 0)
                return; // nothing selected

            string selectedTemplate = AvailableTemplates[_selectedReportTemplate];
            string templateName = string.Empty;
            // Maps the display text back to its key. With duplicate texts the first match wins,
            // and with no match templateName stays empty.
            for (int i = 0; i < _listReport.Count; i++)
            {
                if (_listReport.GetField(i) == selectedTemplate)
                {
                    templateName = _listReport.GetFieldName(i);
                    break;
                }
            }

            Report newReport = new Report(_database, _programType);
            if (!newReport.ReadTemplateFrom(templateName, null, ReportType.PrintReport))
            {
                return; // cancel by user
            }
            newReport.Zoom =  45;

            _designControl.Report = newReport;
        }

        /// <summary>
        /// Resolves the key the same way UpdateReportDesign does and raises OnLinkModul with 9200
        /// and that key; CanOk disables the command while nothing is selected.
        /// </summary>
        private void Ok()
        {
            if (_selectedReportTemplate < 0)
                return; // nothing selected

            string selectedTemplate = AvailableTemplates[_selectedReportTemplate];
            string templateName = string.Empty;
            for (int i = 0; i < _listReport.Count; i++)
            {
                if (_listReport.GetField(i) == selectedTemplate)
                {
                    templateName = _listReport.GetFieldName(i);
                    break;
                }
            }

            OnLinkModul(new LinkModulEventArgs(9200, templateName));
        }

        private bool CanOk()
        {
            return _selectedReportTemplate >= 0;
        }

        private void New()
        {
            SimpleEntryWPF dialog = new SimpleEntryWPF {EmptyAllowed = false, TextLabel = localize["Label.NewReportTemplate.Text"]};
            ((ObberaDialogBase)dialog).ShowDialog();

            if (!dialog.DialogResult)
                return;


            // User template numbers come from the machine config counter UserMeasType.NextNumber,
            // which starts at 10000 when unset. For example, with no counter stored the code takes
            // 10000, stores UserMeasType.10000 as the entered name, writes NextNumber 10001 and
            // creates template MeasureData.10000.
            Config config = new Config(_database);
            // generate unique number
            string iNumNewMeausType = config.getValueMachine("UserMeasType.NextNumber", "10000");

            config.setValueMachine("UserMeasType." + iNumNewMeausType, dialog.TextEntry);

            // Convert.ToInt32 throws if the stored counter is not numeric.
            int iNext = Convert.ToInt32(iNumNewMeausType);
            iNext++;
            // The counter and the name entry are saved before the template is generated, so they
            // stay even when generation returns false.
            config.setValueMachine("UserMeasType.NextNumber", iNext.ToString());


            var reportDataItem = new Report(_database, _programType);
            string templateName = "MeasureData." + iNumNewMeausType;
            var leri = reportDataItem.GenerateNewTemplate(templateName, dialog.TextEntry);
            if (!leri)
                return; // cancel by user

            OnLinkModul(new LinkModulEventArgs(9200, templateName));
        }

        private static bool CanNew()
        {
            return true;
        }

        /// <summary>
        /// Finds the key for the selection and parses the part after the first dot as the template
        /// number; for example, MeasureData.10003 gives 10003.
        /// </summary>
        private void Delete()
        {
            if (_selectedReportTemplate < 0)
                return; // nothing selected

            int iNumber = -1;
            string selectedTemplate = AvailableTemplates[_selectedReportTemplate];

            string templateName = string.Empty;
            for (int i = 0; i < _listReport.Count; i++)
            {
                if (_listReport.GetField(i) == selectedTemplate)
                {
                    templateName = _listReport.GetFieldName(i);
                    string[] substr = templateName.Split('.');

                    try
                    {
                        // A key without a dot, or with a non-numeric second part, throws here. The
                        // exception is swallowed, iNumber stays -1 and the method returns as not
                        // found.
                        iNumber = int.Parse(substr[1]);
                    }
                    catch (Exception)
                    {
                    }

                    break;
                }
            }

            if (iNumber < 0)
                return; // not found

            // only delete usertemplates - not the standard once

            if (iNumber < 10000)
            {
                // Numbers below 10000 lie below the first number New hands out, so message 14008
                // is shown and nothing is deleted.
                ErrorBox.ShowInformation(localize.ResourceManager, 14008);
                return;
            }

            if (ErrorBox.ShowYesNo(localize.ResourceManager, 14009, selectedTemplate) != WPFMessageBoxResult.Yes)
                return;

            // Removes the template row, then its config name entry UserMeasType.<number>, then the
            // list entry. It then refills the list, which moves the selection to the first
            // template.
            Obbera.DB.Report reportTable = Obbera.DB.Report.ForProduct(_database, _programType);
            reportTable.Delete(templateName);

            _database.Delete("Config", "ConfigKey", "UserMeasType." + iNumber);
            _listReport.RemoveField(templateName);
            FillListWithAvailableTemplates();
        }

        private bool _canDelete()
        {
            return true;
        }


        /// <summary>
        /// Uses the same key lookup, number parsing and 10000 limit as Delete, with message 14018
        /// for templates below that limit.
        /// </summary>
        private void Rename()
        {

            if (_selectedReportTemplate < 0)
                return; // nothing selected

            int iNumber = -1;
            string selectedTemplate = AvailableTemplates[_selectedReportTemplate];

            string templateName = string.Empty;
            for (int i = 0; i < _listReport.Count; i++)
            {
                if (_listReport.GetField(i) == selectedTemplate)
                {
                    templateName = _listReport.GetFieldName(i);
                    var substr = templateName.Split('.');

                    try
                    {
                        iNumber = int.Parse(substr[1]);
                    }
                    catch
                    {
                    }

                    break;
                }
            }

            if (iNumber < 0)
                return; // not found

            // only rename usertemplates - not the standard once

            if (iNumber < 10000)
            {
                ErrorBox.ShowInformation(localize.ResourceManager, 14018);
                return;
            }


            //get new name for template

            SimpleEntryWPF rename = new SimpleEntryWPF {EmptyAllowed = false, TextEntry = selectedTemplate, TextLabel = localize["Label.RenameReportTemplate.Text"]};
            ((ObberaDialogBase)rename).ShowDialog();

            if (!rename.DialogResult)
                return;

            // Only the display text changes. The key stays the same, so the template description,
            // the config entry UserMeasType.<number> and the _listReport entry are all updated
            // under the old key.
            string newName = rename.TextEntry;

            Obbera.DB.Report reportTable = Obbera.DB.Report.ForProduct(_database, _programType);
            reportTable.UpdateDescription(templateName,newName);

            Config config = new Config(_database);
            config.setValueMachine("UserMeasType." + (iNumber), newName);

            _listReport.SetField(templateName, newName);
            FillListWithAvailableTemplates();
        }

        private bool _canRename()
        {
            return true;
        }

        /// <summary>
        /// Assigns the backing fields directly, so no PropertyChanged is raised for the commands.
        /// New, Delete and Rename are always enabled; Delete and Rename check the selection
        /// themselves.
        /// </summary>
        private void CreateCommandProperties()
        {
            this._okCmd = new RelayCommand(
                (a) =>
                {
                    this.Ok();
                },
                   (b) =>
                   {
                       return this.CanOk();
                   }
                   );
            this._newCmd = new RelayCommand(
               (a) =>
               {
                   this.New();
               },
               (b) =>
               {
                   return ReportTemplateSelectorViewModel.CanNew();
               }
               );

            this._deleteCmd = new RelayCommand(
               (a) =>
               {
                   this.Delete();
               },
               (b) =>
               {
                   return this._canDelete();
               }
               );

            this._renameCmd = new RelayCommand(
             (a) =>
             {
                 this.Rename();
             },
             (b) =>
             {
                 return this._canRename();
             }
             );
        }



        #endregion
    }
}
