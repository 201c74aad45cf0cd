/*
 * Exposes the circle-layout parameters of a parameter group to a view as typed properties, along
 * with localized hole-position choices. The constructor does its setup only when the group's Order
 * is 1. It builds the four hole-position labels and reads the layout label. It then walks the base
 * class's AllParameters and binds each parameter to a property by its Order and type.
 * SelectedHolePosition converts between the hole-position parameter's string Value and an integer
 * from 0 to 3, and raises a change notification when written.
 */
using System;
using System.Linq;
using Obbera.Framework.Archive.BL;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.VM;
using Obbera.Framework.Archive.VM.Interfaces;

namespace Obbera.Modules.EasyClimateSpecialParameterLists 
{
    public class RltCircleParamListVM : ParameterGroupVm,  IParameterGroupVm  
    {
        #region Private memeber

        /// <summary>
        /// Four localized labels in a fixed order; stays null when the constructor returns early.
        /// </summary>
        private readonly string[] _holePosition;

        #endregion

        public RltCircleParamListVM(IParameterGroup parameterGroup, 
                                    ILocalizationDispatcher localizationDispatcher,
                                    IResourceResolver resourceResolver)
            : base(parameterGroup, localizationDispatcher, resourceResolver)
        {
            // For any other Order, LayoutLabel, HolePositionList and all four typed parameter
            // properties keep their default null.
            if(parameterGroup.Order != 1)
                return;

            // payload for hole position
            // don't change sequence
            _holePosition = new string[]
                                {
                                    localizationDispatcher.GetString("Archive.Klima.Label.Top"),
                                    localizationDispatcher.GetString("Archive.Klima.Label.Right"),
                                    localizationDispatcher.GetString("Archive.Klima.Label.Bottom"),
                                    localizationDispatcher.GetString("Archive.Klima.Label.Left")
                                };

            LayoutLabel = localizationDispatcher.GetString("Archive.Klima.Label.Layout");

            // Assignment of the individual parameters
            foreach (var p in AllParameters)
            {
                // A parameter is bound only when both its Order and its type match. A wrong type,
                // or an Order outside 0 to 3, leaves the property unset. If several matching
                // parameters share one Order, the last one wins.
                switch (p.Order)
                {
                    case 0:
                        if (p is FloatParameterVm) EdgeSpacingCircle = p as FloatParameterVm;
                        break;
                    case 1:
                        if (p is LongParameterVm) NumberOfAxis = p as LongParameterVm;
                        break;
                    case 2:
                        if (p is LongParameterVm) PointsSemiAxis = p as LongParameterVm;
                        break;
                    case 3:
                        if (p is LongParameterVm) HolePositionCircle = p as LongParameterVm;
                        break;
                }
            }
        }

        public LongParameterVm NumberOfAxis { get; set; }

        public LongParameterVm PointsSemiAxis { get; set; }

        public LongParameterVm HolePositionCircle { get; set; }

        public FloatParameterVm EdgeSpacingCircle { get; set; }

        public String LayoutLabel { get; set; }

        public string[] HolePositionList
        {
            get
            {
                return _holePosition;
            }
        }

        /// <summary>
        /// Maps the stored text to an index: "1", "2" and "3" give 1 to 3. Any other value, such as
        /// "0", "7" or null, gives 0, the position of the first HolePositionList entry.
        /// </summary>
        public int SelectedHolePosition
        {
            get
            {
                if (HolePositionCircle.Value == "1")
                {
                    return 1;
                }

                if (HolePositionCircle.Value == "2")
                {
                    return 2;
                }

                if (HolePositionCircle.Value == "3")
                {
                    return 3;
                }

                return 0;
            }

            set
            {
                // Stores the integer as text, so 2 becomes "2". A value outside 0 to 3, such as 5,
                // is stored as "5" but reads back as 0.
                HolePositionCircle.Value = value.ToString();
                // Notifies bindings so the view reads the getter again.
                RaisePropertyChanged("SelectedHolePosition");
            }
        }
    }
}
