using System.Windows;

namespace GalteDor
{
    /// <summary>
    /// The window the application's main window and licence dialog are built on.
    /// </summary>
    public class ObberaWindow : Window
    {
    }
}
