/*
 * Hosts the main window and lets its data context veto closing: the markup wires the Closing event
 * to OnClosing, which asks an IMainWindowViewModel context through CloseRequest.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace Obbera.Application.MainWindow
{
  /// <summary>
  /// Interaction logic for MainWindowView.xaml
  /// </summary>
  public partial class MainWindowView : GalteDor.ObberaWindow
  {
    /// <summary>
    /// Constructor
    /// </summary>
    public MainWindowView()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Constructor that accepts a data context
    /// </summary>
    public MainWindowView(object dataContext)
    {
      // The context is assigned before InitializeComponent, so it is already in place when the
      // markup loads.
      DataContext = dataContext;
      InitializeComponent();
    }

    /// <summary>
    /// Method to handle the Closing event, as we want to sink it in the user ctrl to 
    /// support a mediator pattern where the data provides the close advise
    /// </summary>
    void OnClosing(object sender, CancelEventArgs e)
    {
      if (DataContext is IMainWindowViewModel)
      {
        IMainWindowViewModel viewModel = (IMainWindowViewModel)DataContext;
        // A true result from CloseRequest cancels the close, and a context of any other type never
        // blocks closing.
        e.Cancel = viewModel.CloseRequest();
      }
    }
  }
}
