using Obbera.Base;
using Obbera.Report;

namespace Obbera.Modules.Instrument.MeasurementViewer.Report
{
    public static class FieldHelper
    {
        /// <summary>
        /// Sets the localized text of the given report field from the field list.
        /// 
        /// It's static, because this is shared between Designer and Viewer
        /// and there must  be exactly one implementation for that.
        /// </summary>
        /// <param name="fieldList">field list holding the contents</param>
        /// <param name="actualField">field whose localized text is set</param>
        /// <param name="emptyAsPoint">fill empty fields with point for campaigns</param>
        public static void TranslateDataField(FieldList fieldList, TReportField actualField, bool emptyAsPoint = false)
        {
            actualField.LocalizedText = string.Empty;

            if (fieldList.IsAvailable(actualField.Text))
            {
                actualField.LocalizedText = fieldList[actualField.Text];
            }

            if (actualField.LocalizedText == null)
            {
                actualField.LocalizedText = string.Empty;
            }

            if (string.IsNullOrEmpty(actualField.LocalizedText.Trim()))
            {
                if (emptyAsPoint)
                {
                    actualField.LocalizedText = "...";
                }
            }
        }
    }
}
