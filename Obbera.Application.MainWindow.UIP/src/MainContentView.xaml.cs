/*
 * Hands the content area's navigation Frame to any data context that can accept it, so that the
 * view model drives navigation inside this control.
 */
using System.Windows;
using System.Windows.Controls;

using Obbera.Modules;

namespace Obbera.Application.MainWindow
{
  /// <summary>
  /// Interaction logic for MainContentView.xaml
  /// </summary>
  public partial class MainContentView : UserControl
  {
    /// <summary>
    /// Constructor
    /// </summary>
    public MainContentView()
    {
      InitializeComponent();
      DataContextChanged += new DependencyPropertyChangedEventHandler(OnContextChanged);
    }

    /// <summary>
    /// Helper method to set the frame internal
    /// </summary>
    void OnContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      object newContext = e.NewValue;
      // If the same object is set again, the frame is not handed over a second time.
      if (object.ReferenceEquals(e.OldValue, newContext))
      {
        return;
      }

      // Null and contexts of other types leave the frame alone, and the previous context is never
      // told to let go of it.
      if (newContext != null && newContext is IFrameAcceptor)
      {
        ((IFrameAcceptor)newContext).AcceptFrame(m_frame);
      }
    }
  }
}
