/*
 * Presents the clothing insulation of a PMV parameter group in clo or in m²K/W, linked by the
 * factor 0.155. The value is stored once, as clo text in a float parameter, clamped to 0–3 clo,
 * and both unit views read and write it. An integer parameter records the unit last entered. Key
 * handlers cap the length of digit input, a lost-focus handler writes the shown value back, and
 * PmvClothIsolationText maps clo values to localized clothing descriptions.
 */
using System;

using Obbera.Framework.Archive.VM;
using Obbera.Framework.Archive.VM.Interfaces;
using Obbera.Framework.Archive.BL;
using Obbera.Framework.Archive.BL.Interfaces;

namespace Obbera.Modules.EasyClimateSpecialParameterLists
{
    public class PmvClothIsolationParamListVM : ParameterGroupVm
    {
        /// <summary>
        /// The m²K/W bounds follow from the clo bounds: 3 × 0.155 = 0.465.
        /// </summary>
        private const double cloToIso = 0.155;
        private const int unitClo = 222;
        private const int unitM2KW = 221;
        private const float minClo = 0f;
        private const float maxClo = 3f;
        private const float minIso = 0f;
        private const float maxIso = 0.465f;
        private const double defaultClo = 1.0;


        public PmvClothIsolationParamListVM( IParameterGroup parameterGroup, ILocalizationDispatcher localizationDispatcher, IResourceResolver resourceResolver )
            : base( parameterGroup, localizationDispatcher, resourceResolver )
        {
            // Both parameters are located by Order and type and must be present, since later lines
            // use them without checks.
            foreach( IParameterVm param in AllParameters )
            {
                if( param.Order == 0 && param is FloatParameterVm )
                    ClothIsolation = param as FloatParameterVm;
                if( param.Order == 1 && param is IntParameterVm )
                    Unit = param as IntParameterVm;
            }

            // Any code other than unitM2KW is normalized to unitClo. The flag setters then
            // announce both unit flags.
            if( Unit.Value == unitM2KW.ToString() )
            {
                IsUnitM2KW = true;
            }
            else
            {
                Unit.Value = unitClo.ToString();
                IsUnitClo = true; 
            }
        }

        private FloatParameterVm _clothIsolation;

        private FloatParameterVm ClothIsolation
        {
            get
            {
                return _clothIsolation;
            }
            set
            {
                _clothIsolation = value;
            }
        }

        public String ClothIsolationText
        {
            get
            {
                return PmvClothIsolationText.LocalizedText( ClothIsolation.Value );
            }
        }

        /// <summary>
        /// Unparsable text is replaced by 1 clo before rounding to two decimals, so reading this
        /// property may write to the parameter.
        /// </summary>
        public double ClothIsolationInClo
        {
            get
            {
                double clo = 0;
                if( !double.TryParse( ClothIsolation.Value, out clo ) )
                {
                    clo = 1;
                    ClothIsolation.Value = clo.ToString();
                }
                return clo = Math.Round( clo, 2 );
            }
            set
            {
                SetCloVal( value );
                RaisePropertyChanged( "ClothIsolationInClo" );
                RaisePropertyChanged( "ClothIsolationText" );
                RaisePropertyChanged( "ClothIsolationCalculated" );
                this.IsUnitClo = true;
            }
        }

        /// <summary>
        /// Converts to m²K/W with three decimals; for example, 2 clo → 0.31.
        /// </summary>
        public double ClothIsolationCalculated
        {
            get
            {
                double clo = 0;
                if( !double.TryParse( ClothIsolation.Value, out clo ) )
                {
                    clo = 1;
                    ClothIsolation.Value = clo.ToString();
                }
                return Math.Round( clo * cloToIso, 3 );
            }
            // Converts back with four decimals and then clamps: 0.31 → 2, anything above 0.465
            // stores 3 clo, and negative input stores 0.
            set
            {
                double clo = Math.Round( value / cloToIso, 4 );
                clo = SetCloVal( clo );
                UpdateUI();
                this.IsUnitM2KW = true;
            }
        }

        private void UpdateUI()
        {
            RaisePropertyChanged( "ClothIsolationInClo" );
            RaisePropertyChanged( "ClothIsolationText" );
            RaisePropertyChanged( "ClothIsolationCalculated" );
        }

        /// <summary>
        /// Clamps to 0–3 clo, stores the text form and returns the clamped value.
        /// </summary>
        private double SetCloVal(double cloVal)
        {
            if(cloVal > maxClo) { cloVal = maxClo; }
            if(cloVal < minClo) { cloVal = minClo; }
            ClothIsolation.Value = cloVal.ToString();
            return cloVal;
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
        /// Setting either unit flag writes the matching code and re-announces both flags.
        /// </summary>
        public Boolean IsUnitM2KW
        {
            get
            {
                return Unit.Value == unitM2KW.ToString();
            }
            set
            {
                if( value )
                {
                    Unit.Value = unitM2KW.ToString();
                }
                else
                {
                    Unit.Value = unitClo.ToString();
                }
                RaisePropertyChanged( "IsUnitClo" );
                RaisePropertyChanged( "IsUnitM2KW" );
            }
        }

        public Boolean IsUnitClo
        {
            get
            {
                return Unit.Value != unitM2KW.ToString();
            }
            set
            {
                if( value)
                {
                    Unit.Value = unitClo.ToString();
                }
                else
                {
                    Unit.Value = unitM2KW.ToString();
                }
                RaisePropertyChanged( "IsUnitClo" );
                RaisePropertyChanged( "IsUnitM2KW" );
            }
        }

        /// <summary>
        /// The m²K/W field accepts up to five characters, such as "0.155", and the clo field up to
        /// four, with the decimal separator counted.
        /// </summary>
        public void OnKeyDownCalculatedValue( object sender, System.Windows.Input.KeyEventArgs e )
        {
            System.Windows.Controls.TextBox textBox = (System.Windows.Controls.TextBox) sender;
            // Typed text replaces the selection, so selected characters do not count.
            if( IsAllowedKey( textBox.Text, e.Key, 5 + textBox.SelectionLength ) )
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        public void OnKeyDownCloValue( object sender, System.Windows.Input.KeyEventArgs e )
        {
            System.Windows.Controls.TextBox textBox = (System.Windows.Controls.TextBox) sender;
            // Typed text replaces the selection, so selected characters do not count.
            if( IsAllowedKey( textBox.Text, e.Key, 4 + textBox.SelectionLength ) )
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        public void OnLostFocus( object sender, System.Windows.RoutedEventArgs e )
        {
            UpdateUIHack();
        }

        /// <summary>
        /// Writes the current value back through the setter, which clamps it, rewrites the stored
        /// text and raises notifications. The intermediate default makes the stored value change
        /// before it is restored. No lower adjustment is needed here because both minimums are 0
        /// and the setter clamps.
        /// </summary>
        private void UpdateUIHack()
        {
            if( IsUnitClo )
            {
                var value = this.ClothIsolationInClo;
                this.ClothIsolationInClo = defaultClo;
                this.ClothIsolationInClo = value;
            }
            else
            {
                var value = this.ClothIsolationCalculated;
                this.ClothIsolationCalculated = cloToIso;
                this.ClothIsolationCalculated = value;
            }
        }

        /// <summary>
        /// Decimal keys are refused once a separator is present or the length limit is reached. The
        /// numeric-pad minus and the letters A–Z are always refused, and top-row and numeric-pad
        /// digits are refused at the limit. All other keys, such as Backspace and the arrows, pass
        /// even at the limit, so the text can still be shortened.
        /// </summary>
        private Boolean IsAllowedKey( String text, System.Windows.Input.Key currentKey, int maxChar )
        {
            switch( currentKey )
            {
                case System.Windows.Input.Key.Decimal:
                case System.Windows.Input.Key.OemComma:
                case System.Windows.Input.Key.OemPeriod:
                    if( text.IndexOf( System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator ) >= 0 || text.Length >= maxChar )
                    {
                        return false;
                    }
                    return true;
                case System.Windows.Input.Key.Subtract:
                    return false;
                default:
                    if( (int) currentKey >= (int) System.Windows.Input.Key.A &&
                        (int) currentKey <= (int) System.Windows.Input.Key.Z )
                    {
                        return false;
                    }
                    if( text.Length >= maxChar &&
                        ( ( currentKey >= System.Windows.Input.Key.D0 && currentKey <= System.Windows.Input.Key.D9 ) ||
                          ( currentKey >= System.Windows.Input.Key.NumPad0 && currentKey <= System.Windows.Input.Key.NumPad9 ) ) )
                    {
                        return false;
                    }
                    return true;
            }
        }
    }

    /// <summary>
    /// Maps clo to a resource key using ascending thresholds. For example, 1.0 is below 1.295 and
    /// gives the moderate business suit key, and values below 0.025 count as no clothing.
    /// </summary>
    public class PmvClothIsolationText
    {
        public static String Text( float clo ) 
        {
            if( clo < 0.025 )
            {
                return "TXT_PRINT_PMV_PPD_CLOTHING_NO_CLOTHING";
            }
            if( clo < 0.295 )
            {
                return "TXT_PRINT_PMV_PPD_CLOTHING_UNDERWEAR";
            }
            if( clo < 0.495 )
            {
                return "TXT_PRINT_PMV_PPD_CLOTHING_SHORTS";
            }
            if( clo < 0.795 )
            {
                return "TXT_PRINT_PMV_PPD_CLOTHING_TROUSERS";
            }
            if( clo < 1.295 )
            {
                return "TXT_PRINT_PMV_PPD_CLOTHING_MODERATE_BUSINESS_SUIT";
            }
            if( clo < 1.795 )
            {
                return "TXT_PRINT_PMV_PPD_CLOTHING_WARM_BUSINESS_SUIT";
            }
            if( clo < 2.295 )
            {
                return "TXT_PRINT_PMV_PPD_CLOTHING_COAT";
            }
            if( clo < 2.795 )
            {
                return "TXT_PRINT_PMV_PPD_CLOTHING_WINTER";
            }
            return "TXT_PRINT_PMV_PPD_CLOTHING_WARM_WINTER";
        }

        public static String LocalizedText( float clo ) 
        {
            var resouceManager = ResourceHandler.GetResourceManager();
            return Obbera.Base.Localize.GetText( resouceManager, Text( clo ) );
        }

        /// <summary>
        /// Unparsable text yields "---" instead of a description.
        /// </summary>
        public static String LocalizedText( String strClo ) 
        {
            float clo = 0;
            if( float.TryParse( strClo, out clo ) )
            {
                var resouceManager = ResourceHandler.GetResourceManager();
                return Obbera.Base.Localize.GetText( resouceManager, Text( clo ) );
            }
            return "---";
        }
    }
}
