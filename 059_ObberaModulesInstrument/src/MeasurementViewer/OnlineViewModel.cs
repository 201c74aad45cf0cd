namespace Obbera.Modules.Instrument.MeasurementViewer
{
    using System.Resources;

    using Obbera.Base;
    using Obbera.Modules.Interfaces;
    using GalteDor;

    public abstract class OnlineViewModel : PropertyChangedNotifierObject, ITabAssociated, ILocalizeSupport
    {
        private readonly LocalizerClass _localizer;
        private ProgramType _programType;
        private string _infoText;
        private string _adornerText;

        protected OnlineViewModel(ResourceManager rm)
        {
            _localizer = new LocalizerClass(rm);
        }

        public virtual int SelectedIndex { set { } }

        public virtual bool IsDirty
        {
            get { return false; }
            set { }
        }

        public ObberaTabItem ObberaTabItem { get; set; }

        public LocalizerClass localize
        {
            get { return _localizer; }
        }

        public virtual void SaveData()
        {
        }

        public ProgramType ProgramType
        {
            get
            {
                return _programType;
            }

            set
            {
                _programType = value;
            }
        }

        public virtual string InfoText
        {
            get
            {
                return _infoText;
            }

            set
            {
                _infoText = value;
                OnPropertyChanged(() => InfoText);
            }
        }

        public virtual string AdornerText
        {
            get
            {
                return _adornerText;
            }

            set
            {
                _adornerText = value;
                OnPropertyChanged(() => AdornerText);
            }
        }
    }
}
