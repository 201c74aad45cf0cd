/*
 * Presents the metabolic activity of a PMV parameter group in two interchangeable units, met and
 * W/m², linked by the factor 58.2. The activity is stored once, as met text in a float parameter,
 * and both unit views read and write that single value, which is clamped to 0.1–4 met. A second,
 * integer parameter records the unit the user last entered, and each value setter switches it. Key
 * handlers filter text-box input, a lost-focus handler writes the shown value back, and
 * PmvActivityText maps met values to localized activity descriptions.
 */
using System;

using Obbera.Framework.Archive.VM;
using Obbera.Framework.Archive.VM.Interfaces;
using Obbera.Framework.Archive.BL;
using Obbera.Framework.Archive.BL.Interfaces;

namespace Obbera.Modules.EasyClimateSpecialParameterLists
{
    public class PmvActivityParamListVM : ParameterGroupVm
    {
        private Interfaces.LocalizerClass _localizer;
        /// <summary>
        /// Conversion factor between met and W/m². The W/m² bounds roughly match the met bounds:
        /// 0.1 × 58.2 ≈ 5.8 and 4 × 58.2 = 232.8.
        /// </summary>
        private const double metToIso = 58.2;
        /// <summary>
        /// Codes stored in the Unit parameter; only unitWM2 is tested for, and every other code
        /// counts as met.
        /// </summary>
        private const int unitMet = 224;
        private const int unitWM2 = 223;
        private const float minMet = 0.1f;
        private const float maxMet = 4f;
        private const float minIso = 6f;
        private const float maxIso = 233f;
        private const double defaultMet = 1.0;

        public PmvActivityParamListVM( IParameterGroup parameterGroup, ILocalizationDispatcher localizationDispatcher, IResourceResolver resourceResolver )
            : base( parameterGroup, localizationDispatcher, resourceResolver )
        {
            _localizer = new Interfaces.LocalizerClass( ResourceHandler.GetResourceManager() );
            
            // Both parameters are located by Order and type and must be present, since the lines
            // below use them without checks.
            foreach( IParameterVm param in AllParameters )
            {
                if( param.Order == 0 && param is FloatParameterVm )
                    Activity = param as FloatParameterVm;
                if( param.Order == 1 && param is IntParameterVm )
                    Unit = param as IntParameterVm;
            }

            // Normalizes the unit: any stored code other than unitWM2, including an empty or
            // unknown one, is rewritten as unitMet.
            if(Unit.Value != unitWM2.ToString())
            {
                Unit.Value = unitMet.ToString();
                IsUnitMet = true;
            }
            else
            {
                IsUnitWM2 = true;
            }
        }

        private FloatParameterVm Activity { get; set; }

        /// <summary>
        /// Describes the stored value; text that does not parse as a float shows "---".
        /// </summary>
        public String ActivityText
        {
            get
            {
                return PmvActivityText.LocalizedText( Activity.Value );
            }
        }

        /// <summary>
        /// Returns the stored met value rounded to one decimal. Unparsable text is replaced by the
        /// default of 1 met, so reading this property can write to the parameter.
        /// </summary>
        public double ActivityInMet
        {
            get
            {
                double met = 0;
                if( double.TryParse( Activity.Value, out met ) )
                {
                    return Math.Round( met, 1 );
                }
                else
                {
                    Activity.Value = defaultMet.ToString();
                    return defaultMet;
                }
            }
            // Clamps and stores the value, re-announces all three derived views and marks met as
            // the entered unit.
            set
            {
                SetMetVal( value );
                RaisePropertyChanged( "ActivityInMet" );
                RaisePropertyChanged( "ActivityText" );
                RaisePropertyChanged( "ActivityCalculated" );
                this.IsUnitMet = true;
            }
        }

        public double ActivityInMetMin
        {
            get
            {
                return minMet;
            }
        }

        public double ActivityInMetMax
        {
            get
            {
                return maxMet;
            }
        }

        public String ErrorTextActivityInMet
        {
            get
            {
                return "Min: " + ActivityInMetMin.ToString() + "Max: " + ActivityInMetMax.ToString();
            }
        }

        /// <summary>
        /// Converts to W/m², rounding first to one decimal and then to a whole number. Example: 1.2
        /// met → 69.84 → 69.8 → 70. Unparsable text is reset to "1" and 58.2 is returned.
        /// </summary>
        public double ActivityCalculated
        {
            get
            {
                double met = 0;
                if( double.TryParse( Activity.Value, out met ) )
                {
                    var iso = Math.Round( met * metToIso, 1 );
                    return Math.Round( iso, 0 );
                }
                else
                {
                    Activity.Value = "1";
                    return metToIso;
                }
            }
            // Converts back to met with four decimals before clamping; for example, 70 → 1.2027.
            // Inputs above about 233 end at the 4 met cap.
            set
            {
                double met = Math.Round( value / metToIso, 4 );
                met = SetMetVal( met );
                RaisePropertyChanged( "ActivityInMet" );
                RaisePropertyChanged( "ActivityText" );
                RaisePropertyChanged( "ActivityCalculated" );
                this.IsUnitWM2 = true;
            }
        }
        
        /// <summary>
        /// Clamps to 0.1–4 met, writes the text form to the parameter and returns the clamped
        /// value.
        /// </summary>
        private double SetMetVal(double metVal)
        {
            if(metVal > maxMet) { metVal = maxMet; }
            if(metVal < 0.1) { metVal = 0.1; }
            Activity.Value = metVal.ToString();
            return metVal;
        }

        private IntParameterVm _unit;

        private IntParameterVm Unit
        {
            get
            {
                return _unit;
            }
            set
            {
                _unit = value;
            }
        }

        /// <summary>
        /// Setting either unit flag writes the matching code and re-announces both flags, so the
        /// pair stays consistent.
        /// </summary>
        public Boolean IsUnitWM2
        {
            get
            {
                return Unit.Value == unitWM2.ToString();
            }
            set
            {
                if( value)
                {
                    Unit.Value = unitWM2.ToString();
                }
                else
                {
                    Unit.Value = unitMet.ToString();
                }
                RaisePropertyChanged( "IsUnitMet" );
                RaisePropertyChanged( "IsUnitWM2" );
            }
        }

        public Boolean IsUnitMet
        {
            get
            {
                return Unit.Value != unitWM2.ToString();
            }
            set
            {
                if( value )
                {
                    Unit.Value = unitMet.ToString();
                }
                else
                {
                    Unit.Value = unitWM2.ToString();
                }
                RaisePropertyChanged( "IsUnitMet" );
                RaisePropertyChanged( "IsUnitWM2" );
            }
        }

        /// <summary>
        /// Setting Handled to true stops the key from reaching the text box. W/m² entry refuses
        /// decimal keys, while met entry accepts one.
        /// </summary>
        public void OnKeyDownIsoValue( object sender, System.Windows.Input.KeyEventArgs e )
        {
            if( IsAllowedKey( ((System.Windows.Controls.TextBox) sender).Text, e.Key, false ) )
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        public void OnKeyDownMetValue( object sender, System.Windows.Input.KeyEventArgs e )
        {
            if( IsAllowedKey( ((System.Windows.Controls.TextBox) sender).Text, e.Key, true ) )
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// A decimal key passes only when decimals are allowed and the text does not yet contain
        /// the current culture's decimal separator. The numeric-pad minus and the letters A–Z are
        /// blocked. Every other key passes, including digits and navigation keys.
        /// </summary>
        private Boolean IsAllowedKey(String text, System.Windows.Input.Key currentKey, Boolean withDecimalSeperator )
        {
            switch( currentKey )
            {
                case System.Windows.Input.Key.Decimal:
                case System.Windows.Input.Key.OemComma:
                case System.Windows.Input.Key.OemPeriod:
                    if( text.IndexOf( System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator ) >= 0 )
                    {
                        return false;
                    }
                    if( withDecimalSeperator == false )
                    {
                        return false;
                    }
                    return true;
                case System.Windows.Input.Key.Subtract:
                    return false;
                default:
                    if((int) currentKey >= (int) System.Windows.Input.Key.A &&
                        (int) currentKey <= (int) System.Windows.Input.Key.Z)
                    {
                        return false;
                    }
                    return true;
            }
        }

        public void OnLostFocus( object sender, System.Windows.RoutedEventArgs e )
        {
            UpdateUIHack();
        }

        /// <summary>
        /// Pushes the current value back through the setter, which clamps it, rewrites the stored
        /// text in normalized form and raises notifications. The detour through the default value
        /// makes the stored value change before it is restored. Values below the minimum are raised
        /// first; for example, 3 W/m² becomes 6, which is stored as 0.1031 met.
        /// </summary>
        private void UpdateUIHack()
        {
            if( IsUnitMet )
            {
                var value = this.ActivityInMet;
                this.ActivityInMet = defaultMet;
                if( value < minMet )
                {
                    value = minMet;
                }
                this.ActivityInMet = value;
            }
            else
            {
                var value = this.ActivityCalculated;
                this.ActivityCalculated = metToIso;
                if( value < minIso )
                {
                    value = minIso;
                }
                this.ActivityCalculated = value;
            }
        }
    }

    /// <summary>
    /// Maps a met value to a resource key using ascending thresholds, and the first bound the value
    /// lies below wins. For example, 1.2 is below 1.55 and gives the standing key, while 3.45 or
    /// more gives the very exhausting key.
    /// </summary>
    public class PmvActivityText
    {
        public static String Text( float met )
        {
            if( met < 0.75 )
            {
                return "TXT_PRINT_PMV_PPD_ACTIVITY_REST";
            }
            if( met < 0.95 )
            {
                return "TXT_PRINT_PMV_PPD_ACTIVITY_SITTING_RELAXED";
            }
            if( met < 1.15 )
            {
                return "TXT_PRINT_PMV_PPD_ACTIVITY_SITTING_ACTIVE";
            }
            if( met < 1.55 )
            {
                return "TXT_PRINT_PMV_PPD_ACTIVITY_STANDING";
            }
            if( met < 1.75 )
            {
                return "TXT_PRINT_PMV_PPD_ACTIVITY_STANDING_EASY_EXERCISE";
            }
            if( met < 1.95 )
            {
                return "TXT_PRINT_PMV_PPD_ACTIVITY_STANDING_HARD_EXERCISE";
            }
            if( met < 2.35 )
            {
                return "TXT_PRINT_PMV_PPD_ACTIVITY_WALK_SLOW";
            }
            if( met < 2.95 )
            {
                return "TXT_PRINT_PMV_PPD_ACTIVITY_WALK_FAST";
            }
            if( met < 3.45 )
            {
                return "TXT_PRINT_PMV_PPD_ACTIVITY_EXERCISE_EXHAUSTING";
            }
            return "TXT_PRINT_PMV_PPD_ACTIVITY_EXERCISE_VERY_EXHAUSTING";
        }

        public static String LocalizedText( float met )
        {
            var resouceManager = ResourceHandler.GetResourceManager();
            return Obbera.Base.Localize.GetText( resouceManager, Text( met ) );
        }

        /// <summary>
        /// Returns "---" when the text does not parse, so callers need not validate it first.
        /// </summary>
        public static String LocalizedText( String strmet ) 
        {
            float met = 0;
            if( float.TryParse( strmet, out met ) )
            {
                var resouceManager = ResourceHandler.GetResourceManager();
                return Obbera.Base.Localize.GetText( resouceManager, Text( met ) );
            }
            return "---";
        }
    }
}
