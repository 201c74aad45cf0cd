/*
 * A radio button that, outside the designer, applies the ObberaTabButtonStyle resource and a fixed
 * height of 60.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace GalteDor
{
    public class ObberaTabButton : RadioButton
    {
        public ObberaTabButton()
        {
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                Style = (Style)TryFindResource("ObberaTabButtonStyle");

                Height = 60;
            }
        }
    }
}
