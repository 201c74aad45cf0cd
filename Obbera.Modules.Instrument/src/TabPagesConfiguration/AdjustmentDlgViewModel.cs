/*
 * Edits one adjustment entry of a probe, chosen by its index in the probe's adjustment list. The
 * constructor copies that entry's flag, certificate data, point count and unit choice into fields
 * and loads its first points into a bound collection. It then creates the view, and only
 * afterwards subscribes to its own PropertyChanged, so any later notification marks the dialog as
 * changed. Changing the point count or the use flag rebuilds the rows. On OK, changed data must
 * have the dates in order and neighbouring points spaced at least a threshold apart before the
 * base dialog closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Linq;

using NValidate.Framework;
using GalteDor;
using Obbera.Library.Measurement;
using ElnoRex.Interfaces;

using Infragistics.Windows.DataPresenter;
using System.Resources;
using Infragistics.Windows.DataPresenter.Events;

namespace Obbera.Modules.Instrument.TabPagesConfiguration
{
    internal class AdjustmentDlgViewModel : ObberaDialogBase, IInspectGridFields
    {

        /// <summary>
        /// Smallest allowed gap between neighbouring points, applied to both Soll and Ist after
        /// sorting by Soll in _ok.
        /// </summary>
        private const double _treshhold = 0.01;

        private ProbeViewModel _probeVm;

        /// <summary>
        /// Position of the edited entry in ProbeVm.AdjustmentList; every read of stored data goes
        /// through it.
        /// </summary>
        private int _index = 0;
        
        /// <summary>
        /// Rows shown in the grid; NewAdjustment refills this same instance instead of replacing
        /// it.
        /// </summary>
        private ObservableCollection<AdjustmentValue> _AdjustmentValues = new ObservableCollection<AdjustmentValue>();

        private bool _UseAdjustmentData;
        private int _Exponent;
        private string _CerificateNumber;
        private DateTime _IssueDate;
        private DateTime _ValidUntil;
        private int _Points;
        private string _AdjustmentPhysval;
        private int _SelectedUnitIndex;
        private ObservableCollection<uint> _UnitValues;
        private ObservableCollection<string> _UnitTexts = new ObservableCollection<string>();

        private int _MinAdjustmentPoints;

        private ProbeViewModel ProbeVm
        {
            get { return _probeVm; }
            set { _probeVm = value; }
        }

        /// <summary>
        /// Set by the PropertyChanged handler; while it is false, _ok closes without validating.
        /// </summary>
        public bool HasChanged { get; set; }

        public AdjustmentDlgViewModel(ProbeViewModel probeVm, int index) 
            : base(ResourceHandler.GetResourceManager())
        {
            Demand.That(probeVm, "probe").IsNotNull();

            _index = index;

            ProbeVm = probeVm;
            
            // Written to the field, not the property, so loading does not run the setter's reset
            // of Points and the dates.
            _UseAdjustmentData = (ProbeVm.AdjustmentList[_index].UsedPoints != 0);

            _CerificateNumber = ProbeVm.AdjustmentList[_index].CertificateNumber;

            _IssueDate = ProbeVm.AdjustmentList[_index].IssueDate;

            _ValidUntil = ProbeVm.AdjustmentList[_index].ValidUntil;

            _Points = ProbeVm.AdjustmentList[_index].UsedPoints;

            _AdjustmentPhysval = ProbeVm.GetPhysValName(ProbeVm.AdjustmentList[index].PhysVal);

            var counter = 0;

            // If no listed unit matches the stored unit, the first entry stays selected.
            SelectedUnitIndex = 0;

            UnitValues = new ObservableCollection<uint>();
            UnitTexts = new ObservableCollection<string>();


            // Fills UnitValues and UnitTexts in step, so one index addresses both; if the stored
            // unit is the second one listed, SelectedUnitIndex becomes 1.
            foreach (ushort unit in ProbeVm.GetUnitsForPhysval(ProbeVm.AdjustmentList[index].PhysVal))
            {
                uint unitValue = unit;
                var nUnit = (Unit)unitValue;

                UnitValues.Add(unitValue);
                UnitTexts.Add(UnitName.GetLocalizedName(nUnit));

                if (nUnit == (ProbeVm.AdjustmentList[_index].Unit))
                    SelectedUnitIndex = counter;

                counter++;
            }

            NewAdjustment();

            // Cleared explicitly, so the dialog starts as unchanged even after the notifications
            // raised while loading.
            HasChanged = false;

            _view = new Modules.Instrument.TabPagesConfiguration.AdjustmentDlg();
            _view.DataContext = this;

            PropertyChanged += AdjustmentDlgViewModel_PropertyChanged;
        }

        void AdjustmentDlgViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            HasChanged = true;
        }

        /// <summary>
        /// Copies the first min(Points, ProbeVm.MaxAdjustmentPoints) stored values into the rows;
        /// with Points 3 and a maximum of 10, entries 0 to 2 are copied, and with Points 0 the grid
        /// is empty.
        /// </summary>
        private void NewAdjustment()
        {
            _AdjustmentValues.Clear();

            for (var x = 0; x <= Points - 1 && x <= ProbeVm.MaxAdjustmentPoints - 1; x++)
            {
                _AdjustmentValues.Add(ProbeVm.AdjustmentList[_index].AdjustmentValues[x]);
            }

            OnPropertyChanged("AdjustmentValues");
        }

        public ObservableCollection<AdjustmentValue> AdjustmentValues
        {
            get
            {
                return _AdjustmentValues;
            }
            set
            {
                _AdjustmentValues = value;
                OnPropertyChanged("AdjustmentValues");
            }
        }

        /// <summary>
        /// Called by the view for each updated cell; the notification sets HasChanged, so a cell
        /// edit counts as a change.
        /// </summary>
        public void OnAdjustmentValuesChanged(object sender, CellUpdatedEventArgs e)
        {
            OnPropertyChanged("AdjustmentValues");
        }

        public bool UseAdjustmentData
        {
            get { return _UseAdjustmentData; }
            set
            {
                if (_UseAdjustmentData == value) return;

                var oldValue = _UseAdjustmentData;

                _UseAdjustmentData = value;

                // Points is set through its property, which calls NewAdjustment: switching off
                // empties the grid, and switching on leaves one row.
                if (!value)
                {
                    MinAdjustmentPoints = 0;
                    Points = 0;
                }
                else
                {
                    MinAdjustmentPoints = 1;
                    Points = 1;
                }

                OnPropertyChanged("UseAdjustmentData");

                // Dates before the year 2000 count as unset and become today and one year from
                // today, which already satisfies the date check in _ok.
                if ((value == true) && (oldValue == false))
                {
                    if (IssueDate.Year < 2000 ) 
                        IssueDate = DateTime.Now;
                    if (ValidUntil.Year < 2000 ) 
                        ValidUntil = DateTime.Now.AddYears(1);
                }
            }
        }

        public int Exponent
        {
            get { return _Exponent; }
            set
            {
                if (_Exponent != value)
                {
                    _Exponent = value;
                    OnPropertyChanged("Exponent");
                }
            }
        }

        public string CerificateNumber
        {
            get { return _CerificateNumber; }
            set
            {
                if (_CerificateNumber != value)
                {
                    _CerificateNumber = value;
                    OnPropertyChanged("CerificateNumber");
                }
            }
        }

        public DateTime IssueDate
        {
            get { return _IssueDate; }
            set
            {
                if (_IssueDate != value)
                {
                    _IssueDate = value;
                    OnPropertyChanged("IssueDate");
                }
            }
        }

        public DateTime ValidUntil
        {
            get { return _ValidUntil; }
            set
            {
                // Unlike most other setters here, this one raises a notification on every
                // assignment, so assigning the same date still sets HasChanged.
                _ValidUntil = value;
                OnPropertyChanged("ValidUntil");
            }
        }

        public int Points
        {
            get { return _Points; }
            set
            {
                if (_Points != value)
                {
                    _Points = value;
                    OnPropertyChanged("Points");
                    // Rebuilds the rows from the stored entry for the new count, still capped at
                    // ProbeVm.MaxAdjustmentPoints.
                    NewAdjustment();
                }
            }
        }

        public string AdjustmentPhysval
        {
            get { return _AdjustmentPhysval; }
            set
            {
                if (_AdjustmentPhysval != value)
                {
                    _AdjustmentPhysval = value;
                    OnPropertyChanged("AdjustmentPhysval");
                }
            }
        }

        public int SelectedUnitIndex
        {
            get { return _SelectedUnitIndex; }
            set
            {
                if (_SelectedUnitIndex != value)
                {
                    _SelectedUnitIndex = value;
                    OnPropertyChanged("SelectedUnitIndex");
                }
            }
        }

        public string TitleText
        {
            // Localized prefix followed by the physical value name read in the constructor.
            get { return localize["Adjustemnt.PC.Text"] +  " " + _AdjustmentPhysval; }
        }

        /// <summary>
        /// Holds the unit codes in the same order as UnitTexts; its setter raises no notification.
        /// </summary>
        public ObservableCollection<uint> UnitValues
        {
            get { return _UnitValues; }
            set
            {
                _UnitValues = value;
            }
        }

        public ObservableCollection<string> UnitTexts
        {
            get { return _UnitTexts; }
            set
            {
                _UnitTexts = value;
                OnPropertyChanged("UnitTexts");
            }
        }

        protected override void _cancel(object parameter)
        {

            base._cancel(parameter);

            // Removed after the base cancel, so later changes to this instance no longer set
            // HasChanged.
            PropertyChanged -= AdjustmentDlgViewModel_PropertyChanged;

        }



        protected override void _ok(object parameter)
        {

            if (HasChanged == false)
            {
                base._ok(parameter);
                return;
            }



            if (_UseAdjustmentData)
            {

                // An end date equal to or before the issue date shows message 24026 and keeps the
                // dialog open.
                if (IssueDate >= ValidUntil)
                {
                    ErrorBox.ShowInformation(ResourceHandler.GetResourceManager(), 24026);
                    return;
                }

                // Sorted only by Soll, so Ist must also rise in that order for every pair check to
                // pass.
                var sortedAdjustmentValues = _AdjustmentValues.OrderBy(item => item.Soll);

                // Checks each neighbouring pair; with Points 3 the pairs are (0,1) and (1,2). Soll
                // values of 1.000 and 1.005 differ by less than 0.01, so message 24027 appears and
                // the dialog stays open.
                for (var i = 0; i <= Points - 2 && i <= ProbeVm.MaxAdjustmentPoints - 1; i++)
                {
                    var adjustmentValue1 = sortedAdjustmentValues.ElementAt(i);
                    var adjustmentValue2 = sortedAdjustmentValues.ElementAt(i + 1);

                    var noCorrectRange = true;

                    // The assignment inside the condition means a pair passes only if both its
                    // Soll gap and its Ist gap reach the threshold; Ist is checked only when Soll
                    // passed.
                    if (noCorrectRange = CheckTreshhold(adjustmentValue1.Soll, adjustmentValue2.Soll))
                        noCorrectRange = CheckTreshhold(adjustmentValue1.Ist, adjustmentValue2.Ist);

                    if (!noCorrectRange)
                    {
                        ErrorBox.ShowInformation(ResourceHandler.GetResourceManager(), 24027);
                        return;
                    }

                }

            }

            base._ok(parameter);

            PropertyChanged -= AdjustmentDlgViewModel_PropertyChanged;
        }

        /// <summary>
        /// True when next exceeds current by at least 0.01; an equal or decreasing pair gives
        /// false.
        /// </summary>
        private static bool CheckTreshhold(float current, float next)
        {
            if (next - current < _treshhold)
                return false;

            return true;
        }

        public string MaxAdjustmentPoints
        {
            get { return ProbeVm.MaxAdjustmentPoints.ToString(); }
        }

        /// <summary>
        /// Lower bound for the point count, set to 0 or 1 by UseAdjustmentData.
        /// </summary>
        public int MinAdjustmentPoints
        {
            get { return _MinAdjustmentPoints; }
            set
            {
                _MinAdjustmentPoints = value;
                OnPropertyChanged("MinAdjustmentPoints");
            }
        }
        
        /// <summary>
        /// Labels only the first field layout: the Point column gets an empty header, and any other
        /// field gets the localized text under "Column.&lt;name&gt;.Text", such as
        /// "Column.Soll.Text" for a field named Soll.
        /// </summary>
        void IInspectGridFields.Inspect(IList<FieldLayout> fieldLayouts)
        {
            foreach (var field in fieldLayouts[0].Fields)
            {
                if (field.Name == "Point")
                    field.Label = "";
                else
                    field.Label = localize["Column." + field.Name + ".Text"];
            }
        }

    }
}
