/*
 * Holds a row of ObberaMainTaskBarButton instances in StackPanelBar and tracks which one is
 * selected. AddButton appends a button, resets the selection to none and links the button back to
 * this taskbar. ActivateButton moves the selection and updates each affected button's Selected
 * style, so only the last activated button shows as active.
 */
using System.Collections.Generic;
using System.Windows.Controls;

#pragma warning disable 1591
namespace GalteDor
{
    /// <summary>
    /// Interaction logic for ObberaTaskbar.xaml
    /// </summary>
    public partial class ObberaTaskbar : UserControl
    {
        private IList<ObberaMainTaskBarButton> mMainButtons;

        /// <summary>
        /// The currently selected button, or null. Only this reference decides which button is
        /// turned off on the next change.
        /// </summary>
        private ObberaMainTaskBarButton m_buttonSelected;

        public ObberaTaskbar()
        {
            mMainButtons = new List<ObberaMainTaskBarButton>(1);
            InitializeComponent();
        }


        public void AddButton(ObberaMainTaskBarButton button)
        {
            mMainButtons.Add(button);

            button.Selected = false;

            if (m_buttonSelected != null)
            {
                m_buttonSelected.Selected = false;
            }

            // Adding a button clears any selection, so callers must call ActivateButton again
            // afterwards to show a button as active.
            m_buttonSelected = null;

            StackPanelBar.Children.Add(button);

            button.TaskBar = this;
        }

        /// <summary>
        /// Activates the button specified.
        /// Deactivates all other buttons.
        /// </summary>
        /// <param name="clickedButton"></param>
        public void ActivateButton(ObberaMainTaskBarButton clickedButton)
        {
            // A null argument clears the selection and turns the previously selected button
            // inactive.
            if (clickedButton == null)
            {
                if (m_buttonSelected != null)
                {
                    m_buttonSelected.Selected = false;
                }
            }
            else
            {
                if (m_buttonSelected != null)
                {
                    // Reactivating the button that is already selected changes nothing, so its
                    // style is not reapplied.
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
