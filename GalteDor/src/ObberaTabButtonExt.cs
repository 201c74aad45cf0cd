/*
 * A radio button like ObberaTabButton, but using the ObberaTabButtonStyleExt resource and adding
 * an Image string dependency property.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace GalteDor
{
    public class ObberaTabButtonExt : RadioButton
    {
        public static readonly DependencyProperty ImageProperty =
            DependencyProperty.Register("Image", typeof(string), typeof(ObberaTabButtonExt), new UIPropertyMetadata());

        public string Image
        {
            get { return (string)GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }

        public ObberaTabButtonExt()
        {
            // Skipped in the designer, so the resource lookup and the fixed height of 60 apply
            // only at run time.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                Style = (Style)TryFindResource("ObberaTabButtonStyleExt");
                Height = 60;
            }
        }
    }
}
