/*
 * Runs the report template tab. It loads the available templates from the report module, drops
 * hidden ones and builds a sorted list of descriptions, previewing whichever is selected. It also
 * lets the user create, duplicate, rename and delete templates. The converted fieldList pairs each
 * description with a field name like MeasureData.5000, and most operations map the selected
 * description back to that name and its numeric ID by a linear search. IDs below 10000 belong to
 * device templates, and local ones take IDs from the UserMeasType.NextNumber config counter. Every
 * successful change ends in FillReportList, which reloads the list, renames duplicate local
 * descriptions and reselects the configured template.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Common.Logging;
using Obbera.Base;
using Obbera.DataAccess.Interfaces;
using Obbera.DB;
using ElnoRex;
using Obbera.Report;
using GalteDor;

namespace Obbera.Modules.Instrument.MeasurementViewer.ReportTemplate
{
    public sealed class ReportTemplateViewModel : OnlineViewModel
    {
        private static readonly ILog Log = LogManager.GetCurrentClassLogger();

        private readonly IDatabase database;

        /// <summary>
        /// The preview surface taken from the view. Editing is switched off in the constructor, and
        /// UpdatePreview replaces its Report on each selection change.
        /// </summary>
        private readonly TDesignControl previewControl;

        private readonly ProgramType programtype;
        private int _selectedIndex;
        
        /// <summary>
        /// Pairs display descriptions with field names whose text after the dot is the template ID.
        /// ReportTemplates is sorted, so its indexes do not line up with this list's, and each
        /// lookup matches on the description text instead.
        /// </summary>
        private FieldList fieldList;
        
        private int selectedReportIndex;

        private ProtocolDisplayController protocolDisplayController;

        public ReportTemplateViewModel(ProtocolDisplayController protocolDisplayController, IDatabase database, ProgramType programtype)
            : base(ResourceHandler.GetResourceManager())
        {
            this.database = database;
            this.programtype = programtype;
            this.protocolDisplayController = protocolDisplayController;
            InfoText = localize["Info.ReportTemplate.Text"];

            ObberaTabItem = new ObberaTabItem
                               {
                                   Header = localize["Tab.ReportTemplate.Text"]
                               };

            var templateView = new ReportTemplateView { DataContext = this };
            ObberaTabItem.Content = templateView;

            previewControl = templateView.ReportDesignControl;
            previewControl.EditEnabled = false;

            ReportTemplates = new ObservableCollection<string>();

            // This first load is replaced by FillReportList below, which also removes the hidden
            // and program-specific templates before converting.
            var report = new TReport(database, programtype);
            FieldList templateNames = report.AvailableTemplates();

            fieldList = MeasureTypes.ChangeToString(
                templateNames,
                new Config(database),
                this.programtype,
                database);

            // Fills ReportTemplates and sets SelectedReportIndex, which loads the preview, so
            // previewControl must already be assigned by this point.
            FillReportList();
        }

        public ObservableCollection<string> ReportTemplates { get; private set; }

        public override int SelectedIndex
        {
            set
            {
                // Rebuilds the list under a wait cursor each time this tab becomes selected, so
                // templates changed elsewhere show up again.
                if (ObberaTabItem.IsSelected)
                {
                    using (new OverrideCursor(Cursors.Wait))
                    {
                        // first time that we switch to the report module, read the list
                        FillReportList();
                        _selectedIndex = value;
                    }
                }
            }
        }

        

        public int SelectedReportIndex
        {
            get
            { return this.selectedReportIndex; }

            set
            {
                // The field is set before UpdatePreview because UpdatePreview reads
                // SelectedReportIndex to decide which template to show.
                this.selectedReportIndex = value;
                UpdatePreview();
                OnPropertyChanged("SelectedReportIndex");

                try
                {
                    // A negative index or the absence of a designer instance skips the config
                    // write and the designer refresh. The preview above is still updated.
                    if (this.selectedReportIndex >= 0)
                    {
                        if (ReportDesignerFrameViewModel.Instance != null)
                        {
                            Config config = new Config(database);
                            string strDescription = ReportTemplates[value];

                            int index = 0;
                            string strField;
                            for (; index < this.fieldList.Count; index++)
                            {
                                strField = this.fieldList.GetField(index);
                                if (strField == strDescription) break;
                            }
                            // Takes the number after the last dot, e.g. MeasureData.10003 gives
                            // 10003. If that text does not parse, TryParse leaves id at 0 and 0 is
                            // stored as the configured template.
                            string[] names = this.fieldList.GetFieldName(index).Split(new char[] { '.' });
                            int id;
                            int.TryParse(names[names.Length - 1], out id);
                            config.ReportTemplate = id;

                            ReportDesignerFrameViewModel.Instance.GenerateReport();
                            ReportDesignerFrameViewModel.Instance._designControl.Report = ReportDesignerFrameViewModel.Instance._report;
                            // Device templates open read-only in the designer. For example, ID
                            // 5000 is read-only and ID 10003 is editable.
                            ReportDesignerFrameViewModel.Instance.ReadOnly = GetReportId() < 10000; // BaseValue of device->local value<10000
                            ReportDesignerFrameViewModel.Instance.SetReport(ReportDesignerFrameViewModel.Instance._designControl.Report);
                            ReportDesignerFrameViewModel.Instance._designControl.ActualField = null;
                        }
                       }
                }
                catch (Exception ex)
                {
                    // Errors from the config or designer update are only logged; the selection and
                    // preview set above remain.
                    Log.Error(ex);
                }
            }
        }

        /// <summary>
        /// Deletes the selected template and its UserMeasType config entry after asking for
        /// confirmation. Device templates are refused when no other template covers the same
        /// measure type.
        /// </summary>
        public void OnClickedDelete()
        {
            if (SelectedReportIndex < 0)
                return; // no report selected

            string reportname = GetReportTemplate();
            int id = GetReportId();
            string strDescription = GetReportFormular();

            // A negative id means no field has the selected description or its name did not parse.
            if (id < 0)
                return;
            
            // Kontrolle: kein Device-Report
            if (id < 10000) // BaseValue of device->local value<10000
            {
                // kontrolle: es muss mehr als 1 Report für diese Messwertart vorhanden sein
                string strvalue = id.ToString();
                // Einige Kontrollen
                bool noMoreReport = true;
                // For a four-digit device ID such as 5012, the last two digits "12" name the
                // measure type. Any other field name of the same length as MeasureData.6xxx that
                // ends in those digits, e.g. MeasureData.6012, counts as a further report.
                if (strvalue.Length == 4)
                {
                    // analyze MeasReportXYY
                    string strm = strvalue.Substring(2, 2);
                    int len = "MeasureData.6xxx".Length;
                    for (int ix = 0; ix < this.fieldList.Count; ix++)
                    {
                        string strvalue2 = this.fieldList.GetFieldName(ix);
                        if (strvalue2 != reportname &&
                            strvalue2.Length == len &&
                            strvalue2.EndsWith(strm))
                        {
                            noMoreReport = false;
                            break;
                        }
                    }
                }
                // Device IDs without such a further report are refused with message 14008, and so
                // is any device ID that is not exactly four digits long, since noMoreReport then
                // stays true.
                if (noMoreReport)
                {
                    // es ist kein weiterer Report vorhanden
                    // muss mindestens ein weitere Report vorhanden sein für diesen Messwert
                    ErrorBox.ShowInformation(localize.ResourceManager, 14008);
                    return;
                }
            }

            // The confirmation shows the description, and any answer other than Yes leaves
            // everything unchanged.
            if (ErrorBox.ShowYesNo(localize.ResourceManager, 14009, strDescription) != WPFMessageBoxResult.Yes)
            {
                return; // no delete
            }

            // Report löschen
            Obbera.DB.Report report = GetNewReport();
            // GetNewReport picks the climate variant for climacheck, so the delete runs against
            // the table that program uses.
            report.Delete(reportname);

            // also delete that entry in the UserMeasType List, if the report is also a deviceReport
            database.Delete("Config", "ConfigKey", "UserMeasType." + id);

            // remove the report from the list
            this.fieldList.RemoveField(reportname);
            // Reloads the list so ReportTemplates, fieldList and the selection match the database
            // again.
            FillReportList();
        }

        /// <summary>
        /// Returns the selected description text itself, which the delete confirmation shows.
        /// </summary>
        private string GetReportFormular()
        {
            string strDescription = ReportTemplates[SelectedReportIndex];
            int index = 0;
            string strField;
            for (; index < this.fieldList.Count; index++)
            {
                strField = this.fieldList.GetField(index);
                if (strField == strDescription) break;
            }
            return strDescription;
        }

        /// <summary>
        /// Returns the ID of the first field with the selected description, taken from the text
        /// after the first dot. It returns -1 when nothing matches or the text does not parse.
        /// SelectedReportIndex must be a valid index into ReportTemplates.
        /// </summary>
        private int GetReportId()
        {
            int id = -1;
            string strDescription = ReportTemplates[SelectedReportIndex];
            {
                string reportname;
                // search entry in fieldlist
                for (int i = 0; i < this.fieldList.Count; i++)
                {
                    // Find in ordinary list
                    if (this.fieldList.GetField(i) == strDescription)
                    {
                        reportname = this.fieldList.GetFieldName(i);
                        string[] names = reportname.Split(new char[] { '.' }); // find ID of reportname in list

                        try
                        {
                            id = int.Parse(names[1]);
                        }
                        catch (Exception ex)
                        {
                            Log.Error(ex);
                        }
                        break;
                    }
                }
            }
            return id;
        }

        /// <summary>
        /// Returns the field name for the selected description, e.g. MeasureData.5000. It returns
        /// an empty string when no field matches.
        /// </summary>
        private string GetReportTemplate()
        {
            string strDescription = ReportTemplates[SelectedReportIndex];
            string reportname = string.Empty;
            // search entry in fieldlist
            for (int i = 0; i < this.fieldList.Count; i++)
            {
                // Find in ordinary list                
                if (this.fieldList.GetField(i) == strDescription)
                {
                    reportname = this.fieldList.GetFieldName(i);
                    break;
                }
            }
            return reportname;
        }

        public void OnClickedNew()
        {
            const string labelID = "Label.NewReportTemplate.Text";
            string newDescription = string.Empty;
            // Returns early when the dialog is cancelled. A name already in the list comes back
            // with a numbered suffix.
            if (!DialogToGetNewDescription(string.Empty, labelID, ref newDescription))
                return;

            // Eintrag im Userbereich für die Messwertart
            Config config = new Config(database);
            string reportid;
            // Uses the next local ID, or 10000 if the counter was never set. The description is
            // stored under that ID and the counter is advanced, e.g. 10004 becomes 10005. This
            // happens before GenerateNewTemplate, so the ID is consumed even when generation
            // fails.
            reportid = config.getValueMachine("UserMeasType.NextNumber", "10000");

            config.setValueMachine("UserMeasType." + reportid, newDescription);
            int x = Convert.ToInt32(reportid);
            x++;
            config.setValueMachine("UserMeasType.NextNumber", x.ToString());
            var report = new TReport(database, programtype);
            string strReportname = "MeasureData." + reportid;
            // Und jetzt der neue Report
            if (!report.GenerateNewTemplate(strReportname, newDescription))
                return;

            FillReportList();
        }

        public void OnClickedRename()
        {
            if (SelectedReportIndex < 0)
                return; // no report selected

            int id;
            string reportname;
            string strDescription = ReportTemplates[SelectedReportIndex];
            GetReportInfoByDescription(strDescription, out id, out reportname);

            if (id < 0)
                return;

            const string labelID = "Label.RenameReportTemplate.Text";
            string newDescription = string.Empty;
            bool bResult = DialogToGetNewDescription(strDescription, labelID, ref newDescription);
            // An unchanged name is handled like a cancel. Together with the whitespace check
            // below, only a genuinely new, non-blank name is saved.
            if (strDescription.Equals(newDescription))
                bResult = false;
            if (bResult && !string.IsNullOrWhiteSpace(newDescription))
            {
                ChangeReportDescription(id, reportname, newDescription);
                FillReportList();
            }
        }

        private bool DialogToGetNewDescription(string defaultVal, string labelID, ref string newDescription)
        {
            SimpleEntryWPF dlgNewDescription = new SimpleEntryWPF();

            dlgNewDescription.EmptyAllowed = false;
            dlgNewDescription.TextEntry = defaultVal;
            dlgNewDescription.TextLabel = localize[labelID];

            dlgNewDescription.ShowDialog();

            bool bOK = dlgNewDescription.DialogResult;
            if (bOK)
            {
                newDescription = dlgNewDescription.TextEntry;
                // A name that matches another entry, other than the one being renamed, gets a
                // suffix from GetNewDescription, e.g. Test becomes Test (1).
                if (ReportTemplates.Contains(newDescription) && newDescription != defaultVal)
                {
                    newDescription = GetNewDescription(newDescription);
                }
            }

            return bOK;
        }


        /// <summary>
        /// Looks up the ID and field name for oldDescription and renames that entry. With no match,
        /// id stays -1 and reportname stays empty.
        /// </summary>
        private void ReplaceReportDescription(string oldDescription, string newDescription)
        {
            int id = -1;
            string reportname = string.Empty;
            GetReportInfoByDescription(oldDescription, out id, out reportname);

            ChangeReportDescription(id, reportname, newDescription);
        }


        /// <summary>
        /// Renames the template in three places that must agree: the report table, the
        /// UserMeasType.&lt;id&gt; config entry and fieldList. Updating fieldList lets later
        /// description lookups find the new name before any reload.
        /// </summary>
        private void ChangeReportDescription(int id, string strReportTemplate, string newDescription)
        {
            Obbera.DB.Report report = GetNewReport();
            report.UpdateDescription(strReportTemplate, newDescription);

            // Update the Device-UserMeasType-Entry with the new Description, too
            Config config = new Config(database);
            config.setValueMachine("UserMeasType." + id, newDescription);

            this.fieldList.SetField(strReportTemplate, newDescription);
        }

        /// <summary>
        /// Gets report-template for a given description
        /// </summary>
        /// <param name="strDescription">the description to search for the report id</param>
        /// <param name="id">returns the reporttemplate id from database</param>
        /// <param name="strReportTemplate">returns the fieldname of the reportTemplate in the Fieldlist, e.g.: "MeasureData.5000"</param>
        private void GetReportInfoByDescription(string strDescription, out int id, out string strReportTemplate) {
            id = -1;
            strReportTemplate = string.Empty;
            for (int i = 0; i < this.fieldList.Count; i++)             // search entry in fieldlist
            {
                if (this.fieldList.GetField(i) == strDescription)         // Find in ordinary list    
                {
                    strReportTemplate = this.fieldList.GetFieldName(i);
                    string[] names = strReportTemplate.Split(new char[] { '.' }); // find ID of reportname in list

                    try
                    {
                        // names[1] is the text between the first and second dot. A parse failure
                        // is logged and leaves id at -1, while strReportTemplate is already set.
                        id = int.Parse(names[1]);
                    }
                    catch (Exception ex)
                    {
                        Log.Error(ex);
                    }


                    break;
                }
            }
        }

        public void OnClickedChange()
        {
            GetReportId();
            this.protocolDisplayController.SetIndexReportDesigener();
        }

        public void OnClickedDuplicate()
        {
            if (SelectedReportIndex < 0)
                return; // no report selected

            int id = -1;
            string reportname;
            // The source is looked up before the dialog opens because the dialog's suffix logic
            // works on ReportTemplates, not on the selection.
            GetReportInfoByDescription(ReportTemplates[SelectedReportIndex], out id, out reportname);

            const string labelID = "Label.NewReportTemplate.Text";
            string newDescription = string.Empty;
            if (!DialogToGetNewDescription(string.Empty, labelID, ref newDescription))
                return;

            // Eintrag im Userbereich für die Messwertart
            Config config = new Config(database);
            // Allocates a new local ID the same way OnClickedNew does: the default is 10000, and
            // the counter is advanced before the template exists.
            string reportid = config.getValueMachine("UserMeasType.NextNumber", "10000");

            config.setValueMachine("UserMeasType." + reportid, newDescription);
            int x = System.Convert.ToInt32(reportid);
            x++;
            config.setValueMachine("UserMeasType.NextNumber", x.ToString());
            TReport report = new TReport(database, programtype);
            string strReportname = "MeasureData." + reportid;
            // The source template name is rebuilt from its ID, e.g. ID 5000 gives
            // MeasureData.5000.
            string strReportDevice = "MeasureData." + id;
            // Und jetzt der neue Report
            if (!report.GenerateNewTemplate(strReportname, newDescription))
                return;
            // take the current report
            report.ReadTemplate(strReportDevice, ReportType.Designer);
            report.SaveTemplateAs(strReportname, string.Empty, ReportType.Designer);

            FillReportList();
        }

        /// <summary>
        /// Strips an existing " (n)" suffix and appends the lowest free number. For example, Test
        /// (1) with Test (1) and Test (2) already listed becomes Test (3).
        /// </summary>
        private string GetNewDescription(string oldName)
        {
            if (oldName.Contains(" (") && oldName.Contains(")"))
            {
                var parts = oldName.Split(new char[] { '(' });
                if (parts[0].EndsWith(" "))
                    oldName = parts[0].Substring(0, parts[0].Length - 1);
            }

            // Check string length
            if (oldName.Length > 250)
                oldName = oldName.Substring(0, 250);

            string NewName = oldName + " (1)";
            int i = 1;
            while (ReportTemplates.Contains(NewName))
            {
                i++;
                NewName = oldName + " (" + i.ToString() + ")";
            }

            return NewName;
        }

        /// <summary>
        /// doubleNames holds one copy of a name for each extra occurrence, and each rename removes
        /// one copy. So for each name, at most that many local entries (ID 10000 or above) are
        /// renamed, and device entries keep their names.
        /// </summary>
        private void ReplaceDoubleDescriptions(ArrayList doubleNames)
        {
            int id = -1;
            string reportname = string.Empty;
            string desc = string.Empty;

            for (int i = 0; i < this.fieldList.Count; i++) // search entry in original list
            {
                desc = this.fieldList.GetField(i);
                // there is a conflict
                if (doubleNames.Contains(desc))
                {
                    reportname = this.fieldList.GetFieldName(i);
                    string[] names = reportname.Split(new char[] { '.' });
                    try
                    {
                        id = int.Parse(names[1]);
                    }
                    catch (Exception ex)
                    {
                        Log.Error(ex);
                    }
                    // only local reporttemplates may be changed
                    if (id >= 10000)
                    {
                        string newName = GetNewDescription(desc);
                        ChangeReportDescription(id, reportname, newName);
                        // ReportTemplates is updated in place, by removing one copy of the old
                        // name and inserting the new one in sorted position, instead of being
                        // rebuilt.
                        ReportTemplates.Remove(desc);
                        ReportTemplatesAddSorted(newName);
                        doubleNames.Remove(desc);
                    }
                }
            }
        }

        /// <summary>
        /// Inserts before the first entry that sorts after the description, so the list stays
        /// ordered. Equal entries are passed over, so a duplicate lands after its twin; e.g. adding
        /// B to A, C gives A, B, C.
        /// </summary>
        private void ReportTemplatesAddSorted(string description)
        {
            int index = 0;

            foreach (string entry in ReportTemplates)
            {
                if (entry.CompareTo(description) > 0)
                    break;
                index++;
            }

            ReportTemplates.Insert(index, description);
        }

        private void FillReportList()
        {
            ReportTemplates.Clear();

            ArrayList doubleNames = new ArrayList();

            Config config = new Config(database);
            // The configured template ID, which is compared below against each entry's ID to
            // choose the selection.
            int currentReport = config.ReportTemplate;
            string currentReportName = string.Empty;
            TReport report = new TReport(database, programtype);

            FieldList allItems = report.AvailableTemplates();
            // Hidden templates are removed before the conversion, so they never reach fieldList or
            // the displayed list.
            RemoveUnusedReports(allItems);
            fieldList = ElnoRex.MeasureTypes.ChangeToString(
                allItems,
                new Config(database),
                programtype,
                database);
            

            for (int i = 0; i < this.fieldList.Count; i++)
            {
                string[] names = this.fieldList.GetFieldName(i).Split(new char[] { '.' });
                int value;
                int.TryParse(names[names.Length - 1], out value);
                string itemText = this.fieldList.GetField(i);
                // A description already present is recorded as a duplicate before it is added
                // again, so the repeat can be renamed afterwards.
                if (ReportTemplates.Contains(itemText))
                {
                    doubleNames.Add(itemText);
                }

                ReportTemplatesAddSorted(itemText);

                // If several entries carry the configured ID, the last one's description is kept.
                if (value == currentReport)
                    currentReportName = itemText;
            }

            if (doubleNames.Count > 0)
            {
                // Duplicates are resolved only after the whole list is built, so every occurrence
                // has already been counted.
                ReplaceDoubleDescriptions(doubleNames);
            }

            // Setting SelectedReportIndex updates the preview and, when a designer exists, writes
            // the config. Without a configured match, the first entry is selected.
            if (currentReportName != string.Empty)
            {
                for (int t = 0; t < ReportTemplates.Count; t++)
                {
                    if (ReportTemplates[t] == currentReportName)
                    {
                        SelectedReportIndex = t;
                        break;
                    }
                }
            }
            else SelectedReportIndex = 0;       // first report
        }

        /// <summary>
        /// Hides MeasureData.5998 and 5999 for every program type, and six further templates for
        /// thermo_plus.
        /// </summary>
        private void RemoveUnusedReports(FieldList avail)
        {
            // Report NewMeasType aus allen entfernen
            avail.RemoveField("MeasureData.5998");
            avail.RemoveField("MeasureData.5999");

            if (programtype == ProgramType.thermo_plus)
            {
                avail.RemoveField("MeasureData.5005"); // Grenzwertbestimmung
                avail.RemoveField("MeasureData.5007"); // Max-Auswertung
                avail.RemoveField("MeasureData.5008"); // Min-Auswertung
                avail.RemoveField("MeasureData.5009"); // Mittelwert-Auswertung
                avail.RemoveField("MeasureData.5010"); // Statistische Auswertung
                avail.RemoveField("MeasureData.5011"); // Arbeitsrechteck
            }
        }

        /// <summary>
        /// Clears the preview first, so a missing template leaves it empty. Otherwise it shows the
        /// template for the selected description at zoom 45.
        /// </summary>
        private void UpdatePreview()
        {
            previewControl.Report = null;

            // Keine Formel gewählt
            if (SelectedReportIndex < 0)
            {
                return;
            }

            string strDescription = ReportTemplates[SelectedReportIndex];
            string Reportname = string.Empty;
            int i;
            for (i = 0; i < this.fieldList.Count; i++)
            {
                if (this.fieldList.GetField(i) == strDescription)
                {
                    Reportname = this.fieldList.GetFieldName(i);
                    break;
                }
            }
            TReport report = new TReport(database, programtype);

            // Only the designer layout is read for the preview. A failed read returns, leaving the
            // preview cleared above.
            if (!report.ReadTemplateFrom(Reportname, null, ReportType.Designer))
            {
                return; // no template
            }

            report.Zoom = 45;
            previewControl.Report = report;
        }

        /// <summary>
        /// climacheck uses ReportClimate and every other program type uses the base Report. Both
        /// delete and rename go through this choice.
        /// </summary>
        private Obbera.DB.Report GetNewReport()
        {
            Obbera.DB.Report report = null;

            if (this.programtype == ProgramType.climacheck)
                report = new ReportClimate(this.database);
            else
                report = new Obbera.DB.Report(this.database);
            return report;
        }
    }
}
