/*
 * Tracks which ObberaMainTaskBarButtonExt is selected and keeps only the last activated one styled
 * as active. It uses the same selection logic as ObberaTaskbar but has no method that adds
 * buttons.
 */
using System.Collections.Generic;
using System.Windows.Controls;

#pragma warning disable 1591
namespace GalteDor
{
    /// <summary>
    /// Interaction logic for ObberaTaskbarExt.xaml
    /// </summary>
    public partial class ObberaTaskbarExt : UserControl
    {
        private IList<ObberaMainTaskBarButtonExt> mMainButtons;

        private ObberaMainTaskBarButtonExt m_buttonSelected;

        public ObberaTaskbarExt()
        {
            mMainButtons = new List<ObberaMainTaskBarButtonExt>(1);
            InitializeComponent();
        }

        /// <summary>
        /// Activates the button specified.
        /// Deactivates all other buttons.
        /// </summary>
        /// <param name="clickedButton"></param>
        public void ActivateButton(ObberaMainTaskBarButtonExt clickedButton)
        {
            // A null argument deselects: the previous button's Selected is set to false, and the
            // stored reference becomes null below.
            if (clickedButton == null)
            {
                if (m_buttonSelected != null)
                {
                    m_buttonSelected.Selected = false;
                }
            }
            else
            {
                // With no prior selection, the clicked button is simply activated. With a
                // different prior selection, both buttons are restyled. Clicking the same button
                // again leaves both styles untouched.
                if (m_buttonSelected != null)
                {
                    if (m_buttonSelected != clickedButton)
                    {
                        m_buttonSelected.Selected = false;
                        clickedButton.Selected = true;
                    }
                }
                else
                {
                    clickedButton.Selected = true;
                }
            }
            m_buttonSelected = clickedButton;
        }
    }
}
#pragma warning restore 1591
