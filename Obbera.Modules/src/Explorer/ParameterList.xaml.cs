using System.Windows;
using System.Windows.Controls;

namespace Obbera.Modules.Explorer
{
  /// <summary>
  /// Interaction logic for ParameterList.xaml
  /// </summary>
  public partial class ParameterList : UserControl
  {
    public ParameterList()
    {
      InitializeComponent();
    }
  }
}
