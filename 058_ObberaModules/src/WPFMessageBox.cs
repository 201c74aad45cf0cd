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
        Default
    }
}
