/*
 * Shows one check box for each of three analyzer flags held in Config and writes them back on
 * Apply. Each flag is copied into a FieldList as "True"/"False" text; any field change marks the
 * page changed, and Deactivate detaches that handler.
 */
using System.ComponentModel;
using System.Resources;

using Obbera.Base;
using Obbera.DataAccess.Interfaces;
using Obbera.DB;

namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
    internal class TabPageInstrumentsEasyEmissionViewModel : ProgramConfigViewModel
    {
        ResourceManager _rm;
        IDatabase _database;
        Config _config;

        public TabPageInstrumentsEasyEmissionViewModel(IDatabase database) : base(ResourceHandler.GetResourceManager())
        {
            _rm = localize.ResourceManager;
            _database = database;
            _config = new Config(_database);

            _Fields = new FieldList();
            _Fields.PropertyChanged += Fields_PropertyChanged;


            AnalyzersInfos = new ListItemList();

            // The field key "Obbera335" pairs with the IsObbera330 config property; Apply uses the
            // same pairing when writing back.
            _Fields.AddField("Obbera335", _config.IsObbera330.ToString());
            AnalyzersInfos.Add(new ListCheckItem("Label.Obbera335.Text", "Obbera335", _rm, _Fields));

            _Fields.AddField("Obbera350", _config.IsObbera350.ToString());
            AnalyzersInfos.Add(new ListCheckItem("Label.Obbera350.Text", "Obbera350", _rm, _Fields));

            _Fields.AddField("Obbera350_2010", _config.IsObbera350_2010.ToString());
            AnalyzersInfos.Add(new ListCheckItem("Label.Obbera350_2010.Text", "Obbera350_2010", _rm, _Fields));

            ObberaTabItem = new TabPageInstrumentsEasyEmission();
            ObberaTabItem.DataContext = this;
        }
        
        private void Fields_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnValuesChanged();
        }

        /// <summary>
        /// Each flag is set to true only when its field is exactly "True". The method always
        /// returns true.
        /// </summary>
        public override bool Apply()
        {
            _config.IsObbera330 = (_Fields.GetField("Obbera335") == "True");
            _config.IsObbera350 = (_Fields.GetField("Obbera350") == "True");
            _config.IsObbera350_2010 = (_Fields.GetField("Obbera350_2010") == "True");
            return true;
        }
        FieldList _Fields;

        ListItemList _AnalyzersInfos;
        public ListItemList AnalyzersInfos
        {
            get { return _AnalyzersInfos; }
            set { _AnalyzersInfos = value; OnPropertyChanged("AnalyzersInfos"); }
        }

        /// <summary>
        /// Detaches the handler added in the constructor.
        /// </summary>
        public override bool Deactivate()
        {
            _Fields.PropertyChanged -= Fields_PropertyChanged;
            return true;
        }
    }
}
