using System.Windows;

namespace GalteDor
{
    /// <summary>
    /// A modal dialog window: centred on its owner, sized to its content and kept out of the taskbar.
    /// </summary>
    public class ObberaDialog : ObberaWindow
    {
        public ObberaDialog()
        {
            ShowInTaskbar = false;
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
        }
    }
}
