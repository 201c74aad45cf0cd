/*
 * Maps the program's own button, image and result enums onto the standard WPF MessageBox, so
 * callers can show a modal box with these enums.
 */
using System.Windows;


namespace Obbera.Modules
{
    public enum WPFMessageBoxResult
    {
        Yes,No,Ok,Cancel,Close
    }

    public enum WPFMessageBoxButtons
    {
        YesNo,
        YesNoCancel,
        OKCancel,
        OKClose,
        OK,
        Close
    }

    public enum WPFMessageBoxImage
    {
        Information,
        Question,
        Error,
        OK,
        Alert,
        Default,
        Warning
    }

    /// <summary>
    /// Modal message box with the program's button and image sets, shown through the WPF message box.
    /// </summary>
    public static class WPFMessageBox
    {
        /// <summary>
        /// Shows only an OK button with no icon.
        /// </summary>
        public static WPFMessageBoxResult Show(string header, string message)
        {
            return Show(header, message, WPFMessageBoxButtons.OK, WPFMessageBoxImage.Default);
        }

        public static WPFMessageBoxResult Show(string header, string message, WPFMessageBoxButtons buttons, WPFMessageBoxImage image)
        {
            // OKClose has no WPF counterpart and is shown as OK and Cancel; Close alone is shown
            // as a single OK button.
            MessageBoxButton button = buttons == WPFMessageBoxButtons.YesNo ? MessageBoxButton.YesNo
                : buttons == WPFMessageBoxButtons.YesNoCancel ? MessageBoxButton.YesNoCancel
                : buttons == WPFMessageBoxButtons.OKCancel || buttons == WPFMessageBoxButtons.OKClose ? MessageBoxButton.OKCancel
                : MessageBoxButton.OK;
            // Information and OK share the information icon, Alert and Warning share the warning
            // icon, and Default shows none.
            MessageBoxImage icon = image == WPFMessageBoxImage.Information || image == WPFMessageBoxImage.OK ? MessageBoxImage.Information
                : image == WPFMessageBoxImage.Question ? MessageBoxImage.Question
                : image == WPFMessageBoxImage.Error ? MessageBoxImage.Error
                : image == WPFMessageBoxImage.Alert || image == WPFMessageBoxImage.Warning ? MessageBoxImage.Warning
                : MessageBoxImage.None;
            switch (MessageBox.Show(message, header, button, icon))
            {
                case MessageBoxResult.Yes:
                    return WPFMessageBoxResult.Yes;
                case MessageBoxResult.No:
                    return WPFMessageBoxResult.No;
                case MessageBoxResult.Cancel:
                    // For OKClose, the Cancel button stands in for Close, so it is reported as
                    // Close.
                    return buttons == WPFMessageBoxButtons.OKClose ? WPFMessageBoxResult.Close : WPFMessageBoxResult.Cancel;
                default:
                    // OK and any other result read as Ok, or as Close when only a Close button was
                    // asked for.
                    return buttons == WPFMessageBoxButtons.Close ? WPFMessageBoxResult.Close : WPFMessageBoxResult.Ok;
            }
        }
    }
}
