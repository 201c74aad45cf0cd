using System.Resources;
using Obbera.DataAccess.Interfaces;
using ElnoRex.Interfaces;
using Obbera.Library.Measurement;
using System.Drawing.Imaging;
using Obbera.Base;


namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
    /// <summary>
    /// Represents the view model for <see cref="TabPageInstruments"/>
    /// </summary>
    internal class TabPageInstrumentsViewModel : ProgramConfigViewModel
    {    
        public TabPageInstrumentsViewModel()
            : base(ResourceHandler.GetResourceManager())
        {
            _rm = localize.ResourceManager;

            ObberaTabItem = new TabPageInstruments();
            ObberaTabItem.DataContext = this;
        }

        /// <summary>
        /// Gets or sets the fields.
        /// </summary>
        /// <value>
        /// The fields.
        /// </value>
        public Obbera.Base.FieldList Fields
        {
            get { return _Fields; }
            set { _Fields = value; }
        }
        
        /// <summary>
        /// Gets or sets the analyzers infos.
        /// </summary>
        /// <value>
        /// The analyzers infos.
        /// </value>
        public ListItemList AnalyzersInfos
        {
            get { return _AnalyzersInfos; }
            set
            {
                _AnalyzersInfos = value;
                OnPropertyChanged("AnalyzersInfos");
            }
        }
        
        //***********************************
        // Private members
        //***********************************
        private ResourceManager _rm;
        private Obbera.Base.FieldList _Fields;
        private ListItemList _AnalyzersInfos;

    }
}
