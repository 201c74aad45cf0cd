/*
 * Backs the report template tab. Each time the tab is selected, it loads the available templates
 * from the report module, drops two fixed entries and converts the rest to display strings. Each
 * entry's field name ends in a numeric template ID after its last dot, and that ID ties a
 * displayed index to the template stored in the database config. Picking an index writes the
 * matching ID back to the config. Reloading the list preselects the entry whose ID equals the
 * stored one.
 */
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.DataAccess.Interfaces;
using GalteDor;
using System.Collections.ObjectModel;

namespace Obbera.Modules.Instrument.MeasurementViewer
{
    /// <summary>
    /// The view model used for the report template selection tab of the measurement viewer.
    /// </summary>
    public class ReportTemplateViewModel : OnlineViewModel
    {
        private readonly IProtocol _protocol;
        private readonly IDatabase _database;
        /// <summary>
        /// Its order matches ReportTemplates, so an index into one addresses the other; its field
        /// names carry the template ID after the last dot.
        /// </summary>
        private Obbera.Base.FieldList _listReports;
        private int _selectedTemplateIndex;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportTemplateViewModel"/> class.
        /// </summary>
        /// <param name="protocol">The protocol the template is used for.</param>
        /// <param name="database">The database.</param>
        public ReportTemplateViewModel(IProtocol protocol, IDatabase database)
            : base(ResourceHandler.GetResourceManager())
        {
            _protocol = protocol;
            _database = database;
            InfoText = localize["Info.ReportTemplate.Text"];
            ObberaTabItem = new ObberaTabItem { Header = localize["Tab.ReportTemplate.Text"] };
            var view = new ReportTemplateView { DataContext = this };
            ObberaTabItem.Content = view;
            _listReports = new Obbera.Base.FieldList();

            ReportTemplates = new ObservableCollection<string>();
        }

        /// <summary>
        /// The available report templates, formatted for display.
        /// </summary>
        public ObservableCollection<string> ReportTemplates { get; private set; }

        public int SelectedTemplateIndex
        {
            get
            {
                return _selectedTemplateIndex;
            }

            set
            {
                // The index is stored and announced before the config is touched, so the view
                // shows the choice even when the database write below fails and its exception is
                // swallowed.
                _selectedTemplateIndex = value;
                OnPropertyChanged("SelectedTemplateIndex");
                try
                {
                    Obbera.DB.Config config = new Obbera.DB.Config(_database);
                    // Takes the text after the last dot as the ID, e.g. "MeasureData.12" gives
                    // "12". A name without a dot uses the whole name.
                    string[] temp = _listReports.GetFieldName(value).Split('.');
                    int templateID;
                    // If the text does not parse, TryParse leaves templateID at 0, and 0 is then
                    // written to the config.
                    int.TryParse(temp[temp.Length - 1], out templateID);
                    config.ReportTemplate = templateID;
                }
                catch { }
            }
        }

        /// <summary>
        /// Sets the index of the selected page. Used to create the user controls on-demand
        /// </summary>
        /// <value>The index of the selected tab.</value>
        public override int SelectedIndex
        {
            set
            {
                // The list is rebuilt every time this tab becomes selected, and the incoming value
                // itself is ignored.
                if (this.ObberaTabItem.IsSelected)
                {
                    this.FillList();
                }
            }
        }

        /// <summary>
        /// Fills the list of report templates.
        /// </summary>
        private void FillList()
        {
            ReportTemplates.Clear();

            Obbera.DB.Config DBConfig = new Obbera.DB.Config(_database);
            // The currently stored template ID, used below to preselect the matching entry.
            int activeTemplate = DBConfig.ReportTemplate;

            Obbera.Report.TReport Report = new Obbera.Report.TReport(_database, Obbera.Base.ProgramType.SmartViewer);
            Obbera.Base.FieldList tmpList = Report.AvailableTemplates();
            // These two templates are never offered for selection.
            tmpList.RemoveField("MeasureData.5998");
            tmpList.RemoveField("MeasureData.5999");
            // Converts the raw template list into display strings for the viewer program type;
            // this converted list is the one indexes refer to from now on.
            _listReports = ElnoRex.MeasureTypes.ChangeToString(tmpList, DBConfig, Obbera.Base.ProgramType.SmartViewer, _database);

            for (int i = 0; i < _listReports.Count; i++)
            {
                string[] temp = _listReports.GetFieldName(i).Split('.');
                int templateID;
                int.TryParse(temp[temp.Length - 1], out templateID);

                // Entries are added in list order, so position i in ReportTemplates is field i of
                // _listReports.
                ReportTemplates.Add(_listReports.GetField(i));
                if (templateID == activeTemplate)
                {
                    // Goes through the property, so the view is notified and the same ID is
                    // written back to the config. If several entries share the stored ID, the last
                    // one stays selected.
                    SelectedTemplateIndex = i;
                }
            }
        }
    }
}
