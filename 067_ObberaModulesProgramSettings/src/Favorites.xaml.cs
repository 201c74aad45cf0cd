using System.Windows;
using System.Windows.Controls;
using GalteDor.Transitions;

namespace Obbera.Modules.ProgramSettings
{
    /// <summary>
    /// Interaction logic for Favorites.xaml
    /// </summary>
    public partial class FavoritesView : ITransitionSupport
    {
        public FavoritesView()
        {
            InitializeComponent();
            this.Loaded += OnLoad;
        }

        private DataTemplate TransitionTemplate
        {
            get { return (DataTemplate)TryFindResource("MiddleContent"); }
        }

        private void OnLoad(object sender, RoutedEventArgs e)
        {
            SetNewContent(DataContext);
        }

        public void TransitionToThisData(object dataContext)
        {
            SetNewContent(dataContext);
        }

        private void SetNewContent(object dataContext)
        {
            var newContent = (FrameworkElement)TransitionTemplate.LoadContent();
            newContent.DataContext = dataContext;
            TransitionBox.Content = newContent;
        }
    }


}
