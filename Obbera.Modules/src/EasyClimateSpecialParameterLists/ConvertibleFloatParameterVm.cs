/*
 * Presents a float parameter held in its ISO unit together with an integer parameter that stores
 * the code of the chosen display unit. Reading ValueInUserUnit converts the ISO value into the
 * selected unit, formats it with a digit count derived from the ISO exponent, and truncates it to
 * MaxLength. Writing it converts the input back to ISO and restores the old value if the parameter
 * then reports an error. Units must be registered through Add before SelectedIndex is used, since
 * their insertion order defines the indices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obbera.Framework.Archive.VM;
using Obbera.Framework.Archive.VM.Interfaces;
using Obbera.Library.Measurement;
using Obbera.Framework.Archive.BL.Interfaces;

namespace Obbera.Modules.EasyClimateSpecialParameterLists
{
    public class ConvertibleFloatParameterVm : ParameterGroupVm, IParameterGroupVm, IComparable<IParameterGroupVm>
    {
        private sbyte _exponentInISOUnit;

        public int SelectedIndex
        {
            get 
            { 
                // Parses the stored unit code and returns its position among the registered units,
                // or -1 if that unit was never added.
                return getIndexOfKey(UnitsAndNames, (Unit)(int.Parse(UnitAsParameter.Value)));
            }
            set 
            {
                // An out-of-range index leaves the unit unchanged, but both notifications still
                // fire; ValueInUserUnit is notified because its text depends on the unit.
                if (value < UnitsAndNames.Count)
                {
                    UnitAsParameter.Value = ((int)(UnitsAndNames.Keys.ElementAt(value))).ToString();
                }

                RaisePropertyChanged("SelectedIndex");
                RaisePropertyChanged("ValueInUserUnit");
            }
        }

        private float ISOValue
        {
            get 
            { 
                return float.Parse(ISOValueAsParameter.Value);
            }
            set 
            { 
                // F32 writes 32 decimal places into the string parameter, which the getter reads
                // back with float.Parse.
                ISOValueAsParameter.Value = value.ToString("F32");
            }
        }

        private int DecimalDigits
        {
            get
            {
                return UnitConversion.GetDestinationNumberOfDecimalDigits(_exponentInISOUnit, ISOUnit, SelectedUnit);
            }
        }

        public string ValueInUserUnit
        {
            get
            {
                string temp = UnitConversion.ISOToUser(ISOValue, SelectedUnit).ToString("F" + DecimalDigits);
                // Truncation cuts characters, not digits by rounding: "12345.67" with MaxLength 5
                // becomes "12345".
                if (temp.Length > MaxLength)
                {
                    temp = temp.Substring(0, MaxLength);
                }
                return temp;
            }
            set 
            {
                float oldValueInISOUnit = ISOValue;

                ISOValue = UnitConversion.UserToISO(float.Parse(value), SelectedUnit);

                // The assignment above stores the new value first; a non-empty error message
                // afterwards makes the setter put the previous ISO value back.
                if (!String.IsNullOrEmpty(ISOValueAsParameter.LocalizedErrorMessage))
                {
                    ISOValue = oldValueInISOUnit;
                }

                RaisePropertyChanged("ValueInUserUnit");
            }
        }

        public Unit SelectedUnit
        {
            get { return (Unit)(int.Parse(UnitAsParameter.Value)); }
        }

        public string Name
        {
            get { return ISOValueAsParameter.Name; }
        }

        public Unit ISOUnit
        {
            get;
            private set;
        }

        public FloatParameterVm ISOValueAsParameter
        {
            get;
            set;
        }
        public IntParameterVm UnitAsParameter
        {
            get;
            set;
        }

        public Dictionary<Unit, string> UnitsAndNames
        {
            get;
            private set;
        }
        public ConvertibleFloatParameterVm(IParameterGroup parameterGroup, ILocalizationDispatcher localizationDispatcher, IResourceResolver resourceResolver, Unit isoUnit, int maxLength, sbyte isoExponent)
            : base(parameterGroup, localizationDispatcher, resourceResolver)
        {
            UnitsAndNames = new Dictionary<Unit, string>();
            ISOUnit = isoUnit;
            MaxLength = maxLength;
            _exponentInISOUnit = isoExponent;
        }
        public void Add(Unit unit, string displayText)
        {
            // Dictionary.Add throws if the same unit is registered twice.
            UnitsAndNames.Add(unit, displayText);
        }
        private static int getIndexOfKey(Dictionary<Unit, string> tempDict, Unit key)
        {
            // Linear scan counting positions in key enumeration order, matching the ElementAt
            // lookup used by the SelectedIndex setter.
            int i = -1;
            foreach (Unit k in tempDict.Keys)
            {
                i++;
                if (key == k)
                {
                    return i;
                }
            }
            return -1;
        }
        public int MaxLength{ get; set; }
    }
}
