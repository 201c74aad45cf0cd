/*
 * Exposes the rectangle-layout parameters of a parameter group to a view as typed properties, with
 * localized labels and hole-position choices. Setup runs only when the group's Order is 0. The
 * constructor loads four labels and the four hole-position texts. It then walks AllParameters and
 * binds each parameter by its Order and type to one of two edge spacings, two layout values or the
 * hole position. SelectedHolePosition converts between the hole-position parameter's string Value
 * and an integer from 0 to 3, and raises a change notification when written.
 */
using System;
using System.Linq;
using Obbera.Framework.Archive.BL;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.VM;
using Obbera.Framework.Archive.VM.Interfaces;

namespace Obbera.Modules.EasyClimateSpecialParameterLists 
{
    public class RltRectangleParamListVM : ParameterGroupVm,  IParameterGroupVm  
    {
        #region Private memeber

        /// <summary>
        /// Four localized labels in a fixed order; null when setup is skipped.
        /// </summary>
        private string[] _holePosition;

        #endregion

        public RltRectangleParamListVM(IParameterGroup parameterGroup,
                                    ILocalizationDispatcher localizationDispatcher,
                                    IResourceResolver resourceResolver)
            : base(parameterGroup, localizationDispatcher, resourceResolver)
        {
            // For any other Order, all four labels, HolePositionList and all five typed parameter
            // properties stay null.
            if(parameterGroup.Order != 0)
                return;

            EdgeSpacingLabel = localizationDispatcher.GetString("Enum.Archive.Klima.FloatAttribute.EdgeSpacingCircle");
            LayoutLabel = localizationDispatcher.GetString("Archive.Klima.Label.Layout");
            VerticalLabel = localizationDispatcher.GetString("Archive.Klima.Label.Vertical");
            HorizontalLabel = localizationDispatcher.GetString("Archive.Klima.Label.Horizontal");
       
           
            // payload for hole position
            // don't change sequence
            _holePosition = new string[]
                                {
                                    localizationDispatcher.GetString("Archive.Klima.Label.Top"),
                                    localizationDispatcher.GetString("Archive.Klima.Label.Right"),
                                    localizationDispatcher.GetString("Archive.Klima.Label.Bottom"),
                                    localizationDispatcher.GetString("Archive.Klima.Label.Left")
                                };
               
           // Assignment of the individual parameters
            foreach (var p in AllParameters)
            {
                // Orders 0 and 1 are bound only as FloatParameterVm, and Orders 2 to 4 only as
                // LongParameterVm. A wrong type or an Order above 4 assigns nothing. If several
                // matching parameters share one Order, the last one wins.
                switch (p.Order)
                {
                    case 0:
                        if (p is FloatParameterVm) HorizontalEdgeSpacing = p as FloatParameterVm; 
                        break;
                    case 1:
                        if (p is FloatParameterVm) VerticalEdgeSpacing = p as FloatParameterVm;
                        break;
                    case 2:
                        if (p is LongParameterVm) HorizontalLayout = p as LongParameterVm;
                        break;
                    case 3:
                        if (p is LongParameterVm) VerticalLayout = p as LongParameterVm;
                        break;
                    case 4:
                        if (p is LongParameterVm) HolePositionRectangle = p as LongParameterVm;
                        break;
                }
            }
        }

        /// <summary>
        /// Bound from the parameter with Order 2; null if none matched.
        /// </summary>
        public LongParameterVm HorizontalLayout { get; set; }

        /// <summary>
        /// Bound from the parameter with Order 3; null if none matched.
        /// </summary>
        public LongParameterVm VerticalLayout { get; set; }

        /// <summary>
        /// Bound from Order 4; SelectedHolePosition reads and writes its Value.
        /// </summary>
        public LongParameterVm HolePositionRectangle { get; set; }

        /// <summary>
        /// Bound from the parameter with Order 0.
        /// </summary>
        public FloatParameterVm HorizontalEdgeSpacing { get; set; }

        /// <summary>
        /// Bound from the parameter with Order 1.
        /// </summary>
        public FloatParameterVm VerticalEdgeSpacing { get; set; }

        public String LayoutLabel { get; set; }

        public String VerticalLabel { get; set; }

        public String HorizontalLabel { get; set; }

        public String EdgeSpacingLabel { get; set; }


        public string[] HolePositionList
        {
            get
            {
                return _holePosition;
            }
        }

        /// <summary>
        /// Uses the same mapping as the circle view: "1" to "3" give 1 to 3, and any other stored
        /// text gives 0, the first HolePositionList entry. For example, "3" returns 3 and ""
        /// returns 0.
        /// </summary>
        public int SelectedHolePosition
        {
            get
            {
                if (HolePositionRectangle.Value == "1")
                {
                    return 1;
                }

                if (HolePositionRectangle.Value == "2")
                {
                    return 2;
                }

                if (HolePositionRectangle.Value == "3")
                {
                    return 3;
                }

                return 0;
            }

            set
            {
                // Writes the index back as text, so 1 becomes "1". A value such as 4 is stored as
                // "4" and then reads back as 0.
                HolePositionRectangle.Value = value.ToString();
                // Raises the change so bound views refresh the selection.
                RaisePropertyChanged("SelectedHolePosition");
            }
        }

    }
}
