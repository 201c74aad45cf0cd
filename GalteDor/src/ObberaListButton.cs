/*
 * A radio button that, outside the designer, applies the ObberaListButtonStyle resource and a
 * fixed height of 40. It also carries an Image string dependency property.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace GalteDor
{
    public class ObberaListButton : RadioButton
    {
        public ObberaListButton()
        {
            // TryFindResource returns null for a missing key, so a missing style leaves Style null
            // instead of throwing.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                Style = (Style)TryFindResource("ObberaListButtonStyle");

                Height = 40;
            }
        }

        public static readonly DependencyProperty ImageProperty =
            DependencyProperty.Register("Image", typeof(string), typeof(ObberaListButton), new UIPropertyMetadata());

        public string Image
        {
            get { return (string)GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }
    }

}
