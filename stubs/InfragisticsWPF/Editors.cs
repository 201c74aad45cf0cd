// Stand-in for the Infragistics WPF Editors (XamNumericEditor, ValueEditor, ValueConstraint and the
// resource customizer); the real library isn't available here. The numeric editor is a text box whose
// text is parsed as a double on leaving it and checked against the ValueConstraint's inclusive bounds.
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Windows.Editors
{
    public class ValueConstraint : DependencyObject
    {
        public static readonly DependencyProperty MinInclusiveProperty = DependencyProperty.Register("MinInclusive", typeof(object), typeof(ValueConstraint));

        public static readonly DependencyProperty MaxInclusiveProperty = DependencyProperty.Register("MaxInclusive", typeof(object), typeof(ValueConstraint));
    }

    public class ValueEditor : TextBox
    {
        public ValueConstraint ValueConstraint { get; set; }
    }

    public class XamNumericEditor : ValueEditor
    {
        /// <summary>
        /// Value is registered as a double on XamNumericEditor in this stub, whereas in the
        /// Infragistics library ValueEditor declares Value as an object, so a binding to a nullable
        /// or non-double source behaves differently here.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(double), typeof(XamNumericEditor),
            new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((TextBox)d).Text = ((double)e.NewValue).ToString(CultureInfo.CurrentCulture)));

        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            double value;
            string error = null;
            if (!double.TryParse(Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                value = Value;
            else if (ValueConstraint != null && ValueConstraint.GetValue(ValueConstraint.MinInclusiveProperty) is double && value < (double)ValueConstraint.GetValue(ValueConstraint.MinInclusiveProperty))
                error = Infragistics.Windows.Editors.Resources.Customizer.GetCustomizedString("LMSG_ValueConstraint_MinInclusive");
            else if (ValueConstraint != null && ValueConstraint.GetValue(ValueConstraint.MaxInclusiveProperty) is double && value > (double)ValueConstraint.GetValue(ValueConstraint.MaxInclusiveProperty))
                error = Infragistics.Windows.Editors.Resources.Customizer.GetCustomizedString("LMSG_ValueConstraint_MaxInclusive");
            ToolTip = error;
            if (error == null)
                Value = value;
            Text = Value.ToString(CultureInfo.CurrentCulture);
        }
    }
}

namespace Infragistics.Windows.Editors.Resources
{
    public static class Customizer
    {
        private static readonly Dictionary<string, string> Strings = new Dictionary<string, string>();

        public static void SetCustomizedString(string name, string text)
        {
            Strings[name] = text;
        }

        internal static string GetCustomizedString(string name)
        {
            string text;
            return Strings.TryGetValue(name, out text) ? text : name;
        }
    }
}
