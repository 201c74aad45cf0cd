/*
 * Adapts a parameter group describing a measurement program to a WPF view. The constructor picks
 * out the date, criteria, rate, duration and count parameters by their Order and runtime type. It
 * also builds the localized measuring-type list, whose positions depend on which types are
 * enabled. Bound properties translate between the view's selection positions or flags and the
 * string codes stored in the integer parameters, and announce every flag a write affects. Dates
 * are edited through a modal dialog opened from mouse or key handlers, after which the matching
 * text property is re-announced.
 */
using System;
using System.Text;

using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.VM;
using Obbera.Framework.Archive.VM.Interfaces;
using System.Windows.Input;
using System.Windows;

namespace Obbera.Modules.EasyClimateSpecialParameterLists
{
    public class MeasuringProgramParamListVM : ParameterGroupVm
    {
        /// <summary>
        /// The three flags choose which measuring types the list offers; all default to true, which
        /// gives a list of three entries.
        /// </summary>
        public MeasuringProgramParamListVM(  IParameterGroup parameterGroup, ILocalizationDispatcher localizationDispatcher, IResourceResolver resourceResolver,
            bool hasContinuous = true, bool hasPunctual = true, bool hasContinuousAndPunctual = true )
            : base( parameterGroup, localizationDispatcher, resourceResolver )
        {
            // Must run before SelectedMeasuringType is read, because its getter and setter use the
            // index fields filled here.
            FillMeasuringTypeList( localizationDispatcher, hasContinuous, hasPunctual, hasContinuousAndPunctual );
            MeasuringRateUnit = localizationDispatcher.GetString( "Label.Archive.Seconds" );
            ManualText = localizationDispatcher.GetString( "Label.Archive.Manual" );
            // A parameter counts only if both its Order and its runtime type match; a parameter
            // with the right Order but another type is skipped. Orders 2 and 3 are not mapped. The
            // group is expected to supply each mapped parameter, since the properties below
            // dereference them without checks.
            foreach( IParameterVm param in AllParameters)
            {
                if( param.Order == 0 && param is DateTimeParameterVm )
                    StartDate = param as DateTimeParameterVm;
                if( param.Order == 1 && param is DateTimeParameterVm )
                    EndDate = param as DateTimeParameterVm;
                else if( param.Order == 4 && param is IntParameterVm )
                    MeasuringType = param as IntParameterVm;
                else if( param.Order == 5 && param is IntParameterVm )
                    StartCriteria = param as IntParameterVm;
                else if( param.Order == 6 && param is IntParameterVm )
                    EndCriteria = param as IntParameterVm;
                else if( param.Order == 7 && param is LongParameterVm )
                    MeasuringRate = param as LongParameterVm;
                else if (param.Order == 8 && param is LongParameterVm)
                    Duration = param as LongParameterVm;
                else if( param.Order == 9 && param is LongParameterVm )
                    NumberOfValues = param as LongParameterVm;
            }
        }

        /// <summary>
        /// Position of each enabled measuring type in MeasuringTypeList, or null when that type is
        /// not offered.
        /// </summary>
        private Int32? measuringTypeContinuousIndex = null;
        private Int32? measuringTypePunctualIndex = null;
        private Int32? measuringTypeContinuousPunctualIndex = null;

        /// <summary>
        /// Fills the list in the fixed order continuous, punctual, both, skipping disabled types so
        /// the positions stay contiguous. Example: with hasContinuous false and the others true,
        /// punctual gets position 0, both gets 1, and the continuous index stays null.
        /// </summary>
        private void FillMeasuringTypeList( ILocalizationDispatcher localizationDispatcher, bool hasContinuous, bool hasPunctual, bool hasContinuousAndPunctual )
        {
            int index = 0;
            _measuringTypeList = new string[ 3 ];
            if( hasContinuous )
            {
                _measuringTypeList[ index ] = localizationDispatcher.GetString( "Enum.Archive.Klima.IntegerAttribute.MeasuringTypeContious" );
                this.measuringTypeContinuousIndex = index;
                index++;
            }
            if( hasPunctual )
            {
                _measuringTypeList[ index ] = localizationDispatcher.GetString( "Enum.Archive.Klima.IntegerAttribute.MeasuringTypePunctual" );
                this.measuringTypePunctualIndex = index;
                index++;
            }
            if( hasContinuousAndPunctual )
            {
                _measuringTypeList[ index ] = localizationDispatcher.GetString( "Enum.Archive.Klima.IntegerAttribute.MeasuringTypeContiousPunctual" );
                this.measuringTypeContinuousPunctualIndex = index;
                index++;
            }
            // Shrinks the three-slot array to the number of enabled types so the view shows no
            // empty entries.
            Array.Resize( ref _measuringTypeList, index );
        }

        public DateTimeParameterVm StartDate { get; set; }
        public DateTimeParameterVm EndDate { get; set; }

        public IntParameterVm MeasuringType { get; set; }
        private string[] _measuringTypeList;

        /// <summary>
        /// Maps the stored code ("0" continuous, "1" punctual, "2" both) to its list position. A
        /// code whose type is not offered, or any other code, yields position 0.
        /// </summary>
        public int SelectedMeasuringType
        {
            get
            {
                if( this.MeasuringType.Value == "1" && this.measuringTypePunctualIndex.HasValue )
                {
                    return (int) this.measuringTypePunctualIndex;
                }
                if( this.MeasuringType.Value == "2" && this.measuringTypeContinuousPunctualIndex.HasValue )
                {
                    return (int) this.measuringTypeContinuousPunctualIndex;
                }
                if( this.MeasuringType.Value == "0" && this.measuringTypeContinuousIndex.HasValue )
                {
                    return (int) this.measuringTypeContinuousIndex;
                }
                return 0;
            }
            // Reverse mapping from list position to code; a position that matches no enabled type
            // writes "0". With the example list above, selecting position 1 stores "2".
            set
            {
                int newValue = 0;
                if( this.measuringTypePunctualIndex.HasValue && value == this.measuringTypePunctualIndex )
                {
                    newValue = 1;
                }
                else if( this.measuringTypeContinuousPunctualIndex.HasValue && value == this.measuringTypeContinuousPunctualIndex )
                {
                    newValue = 2;
                }
                else if( this.measuringTypeContinuousIndex.HasValue && value == this.measuringTypeContinuousIndex )
                {
                    newValue = 0;
                }
                this.MeasuringType.Value = newValue.ToString();

                // Re-announced so bound controls read the mapped position again.
                RaisePropertyChanged( "SelectedMeasuringType" );
            }
        }

        /// <summary>
        /// Set once in the constructor; its positions line up with the index fields used by
        /// SelectedMeasuringType.
        /// </summary>
        public String[] MeasuringTypeList
        {
            get { return _measuringTypeList; }
        }

        public IntParameterVm StartCriteria { get; set; }
        public IntParameterVm EndCriteria { get; set; }
        public LongParameterVm MeasuringRate { get; set; }
        public String MeasuringRateUnit { get; set; }
        public LongParameterVm Duration { get; set; }
        public LongParameterVm NumberOfValues { get; set; }
        public String ManualText { get; set; }

        /// <summary>
        /// The four end-criterion flags share one parameter, coded "0" manual, "1" date/time, "2"
        /// duration and "3" number of values, so at most one of them reads true.
        /// </summary>
        public Boolean IsEndCriteriaManual
        {
            get
            {
                return EndCriteria.Value == "0";
            }
            set
            {
                // Writing false is ignored, so the criterion changes only when another flag is set
                // to true and clearing an option never leaves the parameter without a code.
                if( !value )
                    return;
                EndCriteria.Value = "0";
                // All four flags are re-announced because changing the code also turns off the
                // flag that was true before.
                RaisePropertyChanged( "IsEndCriteriaManual" );
                RaisePropertyChanged( "IsEndCriteriaDateTime" );
                RaisePropertyChanged( "IsEndCriteriaDuration" );
                RaisePropertyChanged( "IsEndCriteriaNumberOfValues" );
            }
        }

        public Boolean IsEndCriteriaDateTime
        {
            get
            {
                return EndCriteria.Value == "1";
            }
            set
            {
                if( !value )
                    return;
                EndCriteria.Value = "1";
                RaisePropertyChanged( "IsEndCriteriaManual" );
                RaisePropertyChanged( "IsEndCriteriaDateTime" );
                RaisePropertyChanged( "IsEndCriteriaDuration" );
                RaisePropertyChanged( "IsEndCriteriaNumberOfValues" );
            }
        }

        public Boolean IsEndCriteriaDuration
        {
            get
            {
                return EndCriteria.Value == "2";
            }
            set
            {
                if( !value )
                    return;
                EndCriteria.Value = "2";
                RaisePropertyChanged( "IsEndCriteriaManual" );
                RaisePropertyChanged( "IsEndCriteriaDateTime" );
                RaisePropertyChanged( "IsEndCriteriaDuration" );
                RaisePropertyChanged( "IsEndCriteriaNumberOfValues" );
            }
        }

        public Boolean IsEndCriteriaNumberOfValues
        {
            get
            {
                return EndCriteria.Value == "3";
            }
            set
            {
                if( !value )
                    return;
                EndCriteria.Value = "3";
                RaisePropertyChanged( "IsEndCriteriaManual" );
                RaisePropertyChanged( "IsEndCriteriaDateTime" );
                RaisePropertyChanged( "IsEndCriteriaDuration" );
                RaisePropertyChanged( "IsEndCriteriaNumberOfValues" );
            }
        }

        /// <summary>
        /// Same scheme for the start criterion, with only two codes: "0" manual and "1" date/time.
        /// </summary>
        public Boolean IsStartCriteriaManual
        {
            get
            {
                return StartCriteria.Value == "0";
            }
            set
            {
                if( !value )
                    return;
                StartCriteria.Value = "0";
                RaisePropertyChanged( "IsStartCriteriaManual" );
                RaisePropertyChanged( "IsStartCriteriaDateTime" );
            }
        }

        public Boolean IsStartCriteriaDateTime
        {
            get
            {
                return StartCriteria.Value == "1";
            }
            set
            {
                if( !value )
                    return;
                StartCriteria.Value = "1";
                RaisePropertyChanged( "IsStartCriteriaManual" );
                RaisePropertyChanged( "IsStartCriteriaDateTime" );
            }
        }

        /// <summary>
        /// Shows the time dialog modally, seeded with the current value. If the dialog does not
        /// report success, the original value is returned, so cancelling leaves the date unchanged.
        /// </summary>
        private DateTime ShowDateTimeDlg( DateTime dateTime, string title)
        {
            var changeTimeDlg = new ChangeTimeDlgViewModel( dateTime, title );
            if( changeTimeDlg.ShowDialog() )
            {
                return changeTimeDlg.GetNewDateTime();
            }
            return dateTime;
        }

        /// <summary>
        /// The mouse and key handlers open the dialog whatever button or key triggered them and
        /// write the result back. They then re-announce the text property, because StartDateText
        /// and EndDateText are derived and raise nothing themselves.
        /// </summary>
        public void OnMouseDownStartDate( object sender, MouseButtonEventArgs e )
        {
            StartDate.Value = ShowDateTimeDlg( StartDate.Value, ((ParameterVm) StartDate).Name );
            RaisePropertyChanged( "StartDateText" );
        }

        public void OnPreviewKeyDownStartDate( object sender, KeyEventArgs e )
        {
            StartDate.Value = ShowDateTimeDlg( StartDate.Value, ((ParameterVm) StartDate).Name );
            RaisePropertyChanged( "StartDateText" );
        }

        /// <summary>
        /// Formats the date with DateTime's default format for the current culture.
        /// </summary>
        public String StartDateText
        {
            get
            {
                return StartDate.Value.ToString();
            }
        }

        public void OnMouseDownEndDate( object sender, MouseButtonEventArgs e )
        {
            EndDate.Value = ShowDateTimeDlg( EndDate.Value, ((ParameterVm) EndDate).Name );
            RaisePropertyChanged( "EndDateText" );
        }

        public void OnPreviewKeyDownEndDate( object sender, KeyEventArgs e )
        {
            EndDate.Value = ShowDateTimeDlg( EndDate.Value, ((ParameterVm) EndDate).Name );
            RaisePropertyChanged( "EndDateText" );
        }

        public String EndDateText
        {
            get
            {
                return EndDate.Value.ToString();
            }
        }

        /// <summary>
        /// Each visibility property mirrors the parameter's IsVisible flag. Collapsed, unlike
        /// Hidden, makes the control take no layout space.
        /// </summary>
        public Visibility MeasuringTypeVisibility
        {
            get
            {
                if( ((ParameterVm) this.MeasuringType).IsVisible )
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        public Visibility MeasuringRateVisibility
        {
            get
            {
                if( ((ParameterVm) this.MeasuringRate).IsVisible )
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        public Visibility StartCriteriaVisibility
        {
            get
            {
                if( ((ParameterVm) this.StartCriteria).IsVisible )
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        public Visibility EndCriteriaVisibility
        {
            get
            {
                if( ((ParameterVm) this.EndCriteria).IsVisible )
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }
    }
}
