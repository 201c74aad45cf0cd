/*
 * View model for the geometry parameter group, pairing four float parameters with unit-convertible
 * wrappers and exposing the integer geometry parameter as six bool properties. The constructor
 * builds the wrappers and their unit lists first. It links them to the group's parameters by Order
 * only when the group is the EasyClimateGeo group. Height, depth and diameter share one unit
 * parameter and are kept on the same selected unit through a shared PropertyChanged handler; the
 * K-factor uses a separate unit parameter and list. Setting any geometry bool to true writes a
 * code from "0" to "5" into the geometry parameter and refreshes all six.
 */
using System;
using System.ComponentModel;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.VM;
using Obbera.Framework.Archive.VM.Interfaces;
using Obbera.Framework.Archive.BL;
using Obbera.Library.Measurement;

namespace Obbera.Modules.EasyClimateSpecialParameterLists
{
    public class EasyClimateGeoParamListVM : ParameterGroupVm
    {
        /// <summary>
        /// Initializes a new instance of the EasyClimateGeoParamListVM class.
        /// </summary>
        public EasyClimateGeoParamListVM(IParameterGroup parameterGroup, ILocalizationDispatcher localizationDispatcher,
                                    IResourceResolver resourceResolver)
            : base(parameterGroup, localizationDispatcher, resourceResolver)
        {
            ConvertibleKFactor = new ConvertibleFloatParameterVm(parameterGroup, localizationDispatcher, resourceResolver, Unit.KFactorBottom, 8, -2);
            // Each K-factor unit label is its localized unit name plus this space-prefixed suffix.
            string kFactorBottomName = " " + localizationDispatcher.GetString("Enum.Archive.Unit.KFactorBottom");
            ConvertibleKFactor.Add(Unit.KFactorBottom, UnitName.GetLocalizedName(Unit.KFactorBottom) + kFactorBottomName);
            ConvertibleKFactor.Add(Unit.KFactorROvalBottom, UnitName.GetLocalizedName(Unit.KFactorROvalBottom) + kFactorBottomName);
            ConvertibleKFactor.Add(Unit.KFactorSquarerBottom, UnitName.GetLocalizedName(Unit.KFactorSquarerBottom) + kFactorBottomName);
            ConvertibleKFactor.Add(Unit.KFactorSquareBottom, UnitName.GetLocalizedName(Unit.KFactorSquareBottom) + kFactorBottomName);
            ConvertibleKFactor.Add(Unit.KFactorCircleBottom, UnitName.GetLocalizedName(Unit.KFactorCircleBottom) + kFactorBottomName);

            // Height, depth and diameter get identical unit lists through
            // AddLengthUnitsAndEventHandler, so a list index means the same unit in all three.
            ConvertibleHeight = new ConvertibleFloatParameterVm(parameterGroup, localizationDispatcher, resourceResolver, Unit.Millimeter, 8, -3);
            AddLengthUnitsAndEventHandler(ConvertibleHeight);
            ConvertibleDepth = new ConvertibleFloatParameterVm(parameterGroup, localizationDispatcher, resourceResolver, Unit.Millimeter, 8, -3);
            AddLengthUnitsAndEventHandler(ConvertibleDepth);
            ConvertibleDiameter = new ConvertibleFloatParameterVm(parameterGroup, localizationDispatcher, resourceResolver, Unit.Millimeter, 8, -3);
            AddLengthUnitsAndEventHandler(ConvertibleDiameter);

            NoGeometry = localizationDispatcher.GetString("Enum.Archive.Klima.IntegerAttribute.NoGeometry");
            Funnel1 = localizationDispatcher.GetString("Enum.Archive.Klima.IntegerAttribute.Funnel1");
            Funnel2 = localizationDispatcher.GetString("Enum.Archive.Klima.IntegerAttribute.Funnel2");

            // For any other group the wrappers keep no linked parameters and Geometry stays
            // unassigned.
            if (parameterGroup.Order != (int)ParameterGroupId.EasyClimateGeo)
                return;

            // Parameters are matched on runtime type and Order; a later parameter with the same
            // Order replaces an earlier match.
            foreach (var parameter in AllParameters)
            {
                if (parameter is FloatParameterVm)
                {
                    if (parameter.Order == (int)ParameterId.EasyClimateGeoDiameter)
                        ConvertibleDiameter.ISOValueAsParameter = parameter as FloatParameterVm;
                    else if (parameter.Order == (int)ParameterId.EasyClimateGeoHeight)
                        ConvertibleHeight.ISOValueAsParameter = parameter as FloatParameterVm;
                    else if (parameter.Order == (int)ParameterId.EasyClimateGeoDepth)
                        ConvertibleDepth.ISOValueAsParameter = parameter as FloatParameterVm;
                    else if (parameter.Order == (int)ParameterId.EasyClimateGeoKfactor)
                        ConvertibleKFactor.ISOValueAsParameter = parameter as FloatParameterVm;
                }

                if (parameter is IntParameterVm)
                {
                    if (parameter.Order == (int)ParameterId.EasyClimateGeoGeometry)
                        Geometry = parameter as IntParameterVm;
                    else if (parameter.Order == (int)ParameterId.EasyClimateGeoUnit1)
                    {
                        // One unit parameter is shared by the three length wrappers, which is why
                        // SynchronizeUnitFields keeps their selections equal.
                        ConvertibleHeight.UnitAsParameter = parameter as IntParameterVm;
                        ConvertibleDepth.UnitAsParameter = parameter as IntParameterVm;
                        ConvertibleDiameter.UnitAsParameter = parameter as IntParameterVm;
                    }
                    else if (parameter.Order == (int)ParameterId.EasyClimateGeoUnit2)
                        ConvertibleKFactor.UnitAsParameter = parameter as IntParameterVm;
                }
            }
        }

        /// <summary>
        /// The Add order here sets the index of each unit, and SynchronizeUnitFields copies indices
        /// between lists, so the three lists must stay in the same order.
        /// </summary>
        private void AddLengthUnitsAndEventHandler(ConvertibleFloatParameterVm convFPVm)
        {
            convFPVm.Add(Unit.Millimeter, UnitName.GetLocalizedName(Unit.Millimeter));
            convFPVm.Add(Unit.Zoll1_2, UnitName.GetLocalizedName(Unit.Zoll1_2));
            convFPVm.Add(Unit.Zentimeter, UnitName.GetLocalizedName(Unit.Zentimeter));
            convFPVm.Add(Unit.inch, UnitName.GetLocalizedName(Unit.inch));
            convFPVm.Add(Unit.Zoll3_2, UnitName.GetLocalizedName(Unit.Zoll3_2));
            convFPVm.PropertyChanged += new PropertyChangedEventHandler(SynchronizeUnitFields);
        }

        private bool _lengthIsUpdating;
        /// <summary>
        /// Runs on any property change of a length wrapper and copies the sender's SelectedIndex to
        /// the other two, e.g. choosing index 3 (inch) in Height sets Depth and Diameter to index
        /// 3.
        /// </summary>
        private void SynchronizeUnitFields(object sender, PropertyChangedEventArgs e)
        {
            // Setting SelectedIndex on the other wrappers can raise PropertyChanged back into this
            // handler; the flag makes those nested calls return at once.
            if (_lengthIsUpdating)
                return;

            _lengthIsUpdating = true;

            if (sender != ConvertibleDiameter)
                ConvertibleDiameter.SelectedIndex = (sender as ConvertibleFloatParameterVm).SelectedIndex;

            if (sender != ConvertibleDepth)
                ConvertibleDepth.SelectedIndex = (sender as ConvertibleFloatParameterVm).SelectedIndex;

            if (sender != ConvertibleHeight)
                ConvertibleHeight.SelectedIndex = (sender as ConvertibleFloatParameterVm).SelectedIndex;

            _lengthIsUpdating = false;
        }

        public ConvertibleFloatParameterVm ConvertibleKFactor { get; set; }
        public ConvertibleFloatParameterVm ConvertibleHeight { get; set; }
        public ConvertibleFloatParameterVm ConvertibleDepth { get; set; }
        public ConvertibleFloatParameterVm ConvertibleDiameter { get; set; }
        /// <summary>
        /// Localized labels for three of the geometry choices.
        /// </summary>
        public string NoGeometry { get; set; }
        public string Funnel1 { get; set; }
        public string Funnel2 { get; set; }

        private IntParameterVm Geometry { get; set; }

        /// <summary>
        /// Each geometry bool is true only when the stored code matches; setting it to false
        /// changes nothing, so another choice must be set to true to switch.
        /// </summary>
        public bool IsCircle
        {
            get
            {
                return Geometry.Value == "0";
            }
            set
            {
                if (value)
                    SetGeometryValue("0");
            }
        }

        /// <summary>
        /// Raises all six names because one write turns one bool on and the previous one off, e.g.
        /// going from "0" to "2" changes both IsCircle and IsRectangle.
        /// </summary>
        private void SetGeometryValue(string val)
        {
            Geometry.Value = val;
            RaisePropertyChanged("IsCircle");
            RaisePropertyChanged("IsNoGeometry");
            RaisePropertyChanged("IsRectangle");
            RaisePropertyChanged("IsKFactor");
            RaisePropertyChanged("IsFunnel1");
            RaisePropertyChanged("IsFunnel2");
        }

        /// <summary>
        /// Code "1".
        /// </summary>
        public bool IsNoGeometry
        {
            get
            {
                return Geometry.Value == "1";
            }
            set
            {
                if (value)
                    SetGeometryValue("1");
            }
        }

        /// <summary>
        /// Code "2".
        /// </summary>
        public bool IsRectangle
        {
            get
            {
                return Geometry.Value == "2";
            }
            set
            {
               if (value)
                   SetGeometryValue("2");
            }
        }

        /// <summary>
        /// Code "3".
        /// </summary>
        public bool IsKFactor
        {
            get
            {
                return Geometry.Value == "3";
            }
            set
            {
                if (value)
                    SetGeometryValue("3");
            }
        }

        /// <summary>
        /// Code "4".
        /// </summary>
        public bool IsFunnel1
        {
            get
            {
                return Geometry.Value == "4";
            }
            set
            {
                if (value)
                    SetGeometryValue("4");
            }
        }

        /// <summary>
        /// Code "5".
        /// </summary>
        public bool IsFunnel2
        {
            get
            {
                return Geometry.Value == "5";
            }
            set
            {
                if (value)
                    SetGeometryValue("5");
            }
        }
    }
}
