/*
 * Extends the Infragistics numeric editor with MinValue and MaxValue properties. Whenever either
 * changes, it is copied into the editor's ValueConstraint as an inclusive bound, and the
 * constraint is created on first use. The static Internationalization method replaces the
 * library's resource strings for the max-inclusive and min-inclusive constraints with texts from
 * an ObberaNumericEditorInternationalization object.
 */
using Infragistics.Windows.Editors;
using System.Windows;

namespace GalteDor
{
    public class ObberaNumericEditor : XamNumericEditor
    {
        public ObberaNumericEditor()
            : base()
        {

        }

        /// <summary>
        /// The metadata gives no default value, so MinValue starts at 0.0. The callback first runs
        /// only when a different value is set.
        /// </summary>
        public static readonly DependencyProperty MinValueProperty = DependencyProperty.Register("MinValue", typeof(double), typeof(ObberaNumericEditor), new UIPropertyMetadata(new PropertyChangedCallback(SetMinValueCallback)));
        public double MinValue
        {
            get
            {
                return (double)(GetValue(MinValueProperty));
            }
            set
            {
                SetValue(MinValueProperty, value);
            }
        }

        public static readonly DependencyProperty MaxValueProperty = DependencyProperty.Register("MaxValue", typeof(double), typeof(ObberaNumericEditor), new UIPropertyMetadata(new PropertyChangedCallback(SetMaxValueCallback)));

        public double MaxValue
        {
            get
            {
                return (double)(GetValue(MaxValueProperty));
            }
            set
            {
                     SetValue(MaxValueProperty, value);
            }
        }

        /// <summary>
        /// Runs on each MinValue change. An existing ValueConstraint is reused, so a MaxValue bound
        /// set earlier is kept. For example, setting MinValue to 5 after MaxValue was set to 10
        /// gives an inclusive range of 5 to 10.
        /// </summary>
        private static void SetMinValueCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            double newValue = (double)e.NewValue;
            ValueEditor display = (((d as ValueEditor)));
            var valueConstraint = display.ValueConstraint;
            if (valueConstraint == null)
            {
                display.ValueConstraint = valueConstraint = new ValueConstraint();
            }
            valueConstraint.SetValue(ValueConstraint.MinInclusiveProperty, newValue);

        }

        private static void SetMaxValueCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            double newValue = (double)e.NewValue;
            ValueEditor display = (((d as ValueEditor)));
            var valueConstraint = display.ValueConstraint;
            if (valueConstraint == null)
            {
                display.ValueConstraint = valueConstraint = new ValueConstraint();
            }
            valueConstraint.SetValue(ValueConstraint.MaxInclusiveProperty, newValue);
        }

        /// <summary>
        /// Static and not tied to an editor instance, so the customized strings apply to every
        /// editor that uses these resource keys.
        /// </summary>
        public static void Internationalization(ObberaNumericEditorInternationalization data)
        {
            Infragistics.Windows.Editors.Resources.Customizer.SetCustomizedString("LMSG_ValueConstraint_MaxInclusive", data.MaxInclusiveText);
            Infragistics.Windows.Editors.Resources.Customizer.SetCustomizedString("LMSG_ValueConstraint_MinInclusive", data.MinInclusiveText);
        }
    }

    /// <summary>
    /// Simple carrier for the two localized texts passed to Internationalization.
    /// </summary>
    public class ObberaNumericEditorInternationalization
    {
        public string MinInclusiveText { get; set; }
        public string MaxInclusiveText { get; set; }
    }
}
