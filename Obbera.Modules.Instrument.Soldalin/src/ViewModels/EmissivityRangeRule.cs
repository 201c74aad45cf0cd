/*
 * Checks emissivity text typed into a WPF binding. Validate parses the text with the culture it is
 * given and accepts it only if it lies between Minimum and Maximum, bounds included. When the
 * value is out of range, the error text is fetched through the localizer created in the
 * constructor and filled with both bounds.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using Obbera.Modules.Interfaces;

namespace Obbera.Modules.Instrument.Soldalin.ViewModels
{
    /// <summary>
    ///     Ensures that emissivity is in a certain range.
    /// </summary>
    internal sealed class EmissivityRangeRule : ValidationRule, ILocalizeSupport
    {
        public EmissivityRangeRule()
            : base()
        {
            // FetchLocalizedText relies on this localizer to build the out-of-range message.
            localize = new LocalizerClass(ResourceHandler.ResourceManagerInstance);
        }

        #region Public Properties

        /// <summary>
        ///     Gets or sets the maximum value for the emissivity property.
        /// </summary>
        public float Maximum { get; set; }

        /// <summary>
        ///     Gets or sets the minimum value for the emissivity property.
        /// </summary>
        public float Minimum { get; set; }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        ///     Determines whether the specified value lies between <see cref="Minimum"/> and <see cref="Maximum"/>.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="cultureInfo">The culture information.</param>
        /// <returns>A <see cref="ValidationResult"/>.</returns>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // Blank or whitespace input keeps this 0, so it passes only when Minimum is 0 or less.
            // For example, with Minimum 0.1 an empty box is reported as out of range.
            var content = 0.0f;

            try
            {
                // A non-string value makes this cast throw, and it is reported as illegal
                // characters. A null value passes the cast and is treated as blank.
                var valueAsString = (string)value;

                if (!string.IsNullOrWhiteSpace(valueAsString))
                {
                    // The culture decides the decimal separator, so "0,95" parses to 0.95 under
                    // de-DE. Text that cannot be parsed or is too large throws and is caught
                    // below.
                    content = float.Parse(valueAsString, NumberStyles.Float, cultureInfo);
                }
            }
            catch
            {
                return new ValidationResult(
                    false,
                    "Illegal characters.");
            }

            // A parsed NaN fails both comparisons and so falls into the out-of-range branch.
            if (Minimum <= content && content <= Maximum)
            {
                return new ValidationResult(true, null);
            }
            else
            {
                string key = FetchLocalizedText("Text.EmissivityOutOfRange");
                // The bounds fill {0} and {1} in the resource text. If the lookup failed, the key
                // has no placeholders and comes back unchanged.
                string message = string.Format(key, Minimum, Maximum);

                return new ValidationResult(
                    false,
                    message);
            }
        }

        #endregion Public Methods

        #region Public Properties

        public LocalizerClass localize { get; private set; }

        #endregion Public Properties

        #region Private Methods

        private string FetchLocalizedText(string key)
        {
            try
            {
                return localize[key];
            }
            catch (Exception)
            {
                return key;
            }
        }
        
        #endregion Private Methods

    }
}
