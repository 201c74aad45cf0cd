/*
 * Lists the probe's adjustment entries by physical value name for a selection dialog and keeps the
 * choice in ProbeVm.LastUnitIndex. FillAllList numbers the entries 0, 1, 2 and so on in list
 * order. It uses these numbers as keys in two dictionaries, one holding each entry's position and
 * physval and one holding its display name, and then restores the previous selection. ListIndex
 * turns the current selection back into a position in ProbeVm.AdjustmentList.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using NValidate.Framework;
using GalteDor;
using Obbera.Library.Measurement;

using Infragistics.Windows.DataPresenter;

namespace Obbera.Modules.Instrument.TabPagesConfiguration
{
    internal class AdjustmentUnitsDlgViewModel : ObberaDialogBase
    {
        private const double _treshhold = 0.05;

        private ProbeViewModel _probeVm;

        #region Properties

        private ProbeViewModel ProbeVm
        {
            get { return _probeVm; }
            set { _probeVm = value; }
        }

        /// <summary>
        /// Pairs an entry's position in ProbeVm.AdjustmentList with its physval code.
        /// </summary>
        private struct AdjPhysval
        {
            private int _Index;
            private uint _Physval;

            public AdjPhysval(int index, uint physval)
            {
                _Index = index;
                _Physval = physval;
            }

            public int Index
            {
                get { return _Index; }
                set { _Index = value; }
            }

            public uint Physval
            {
                get { return _Physval; }
                set { _Physval = value; }
            }
        }

        private Dictionary<int, AdjPhysval> _Physvals = new Dictionary<int, AdjPhysval>();
        private Dictionary<int, string> _PhysvalTexts = new Dictionary<int, string>();
        private int _PhysvalIndex;

        #endregion Properties


        public AdjustmentUnitsDlgViewModel(ProbeViewModel probeVm) : base(ResourceHandler.GetResourceManager())
        {
            Demand.That(probeVm, "probe").IsNotNull();

            ProbeVm = probeVm;

            FillAllList();

            _view = new Modules.Instrument.TabPagesConfiguration.AdjustmentUnitsDlg();
            _view.DataContext = this;
        }

        private void FillAllList()
        {
            _Physvals.Clear();

            _PhysvalTexts.Clear();

            var counter = 0;

            foreach (var unit in ProbeVm.AdjustmentList)
            {
                var nPhysval = unit.PhysVal;
                // Both dictionaries get the same key for each entry, so a selection index applies
                // to the names and to the stored positions alike.
                _Physvals.Add(counter, new AdjPhysval(counter, nPhysval));
                _PhysvalTexts.Add(counter, ProbeVm.GetPhysValName(unit.PhysVal));
                counter++;
            }

            // A stored index past the end falls back to 0; with three entries, a LastUnitIndex of
            // 5 selects entry 0.
            PhysvalIndex = ProbeVm.LastUnitIndex < counter ? ProbeVm.LastUnitIndex : 0;
        }

        private Dictionary<int, AdjPhysval> Physvals
        {
            get { return _Physvals; }
            set { _Physvals = value; }
        }

        public Dictionary<int, string> PhysvalTexts
        {
            get { return _PhysvalTexts; }
            set
            {
                _PhysvalTexts = value;
                OnPropertyChanged("PhysvalTexts");
            }
        }

        public int PhysvalIndex
        {
            get { return _PhysvalIndex; }
            set
            {
                _PhysvalIndex = value;

                // A value outside the entries, such as -1, is still stored and announced but is
                // not written back to LastUnitIndex.
                if (_PhysvalIndex >= 0 && _PhysvalIndex < Physvals.Count)
                    ProbeVm.LastUnitIndex = Physvals.ElementAt(_PhysvalIndex).Key;

                OnPropertyChanged("PhysvalIndex");
            }
        }

        public int ListIndex
        {
            get
            {
                // ElementAt throws when PhysvalIndex lies outside the entries, for example when
                // the list is empty.
                var physval = _Physvals.Values.ElementAt(_PhysvalIndex);
                return physval.Index;
            }
        }


        protected override void _ok(object parameter)
        {

            base._ok(parameter);

        }

        
    }
}
