using System.Windows;
using System.Windows.Controls;

namespace Obbera.Application
{
  /// <summary>
  /// Tells the user that the program stops after an unexpected error and where the copied log
  /// and the crash dump lie.
  /// </summary>
  public class GlobalExceptionDialog : Window
  {
    public GlobalExceptionDialog()
    {
      Title = "Obbera";
      SizeToContent = SizeToContent.WidthAndHeight;
      WindowStartupLocation = WindowStartupLocation.CenterScreen;
      var text = new TextBlock { Margin = new Thickness( 10 ) };
      var ok = new Button { Content = "OK", IsDefault = true, IsCancel = true, Width = 80, Margin = new Thickness( 10 ) };
      ok.Click += ( s, e ) => Close();
      Content = new StackPanel { Children = { text, ok } };
      Loaded += ( s, e ) => text.Text = "An unexpected error occurred. The program will close." +
                                        "\nLog: " + LogFile + "\nDump: " + DumpFile;
    }

    public string LogFile { get; set; }

    public string DumpFile { get; set; }
  }
}
