/*
 * Code-behind for the favorites view: it shows its data context through a template-built content
 * area and forwards load and button hover events to the favorites view model and button items.
 */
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

        private void OnViewLoaded(object sender, RoutedEventArgs e)
        {
            ((FavoritesViewModel)DataContext).ViewLoaded(this, e);
        }

        /// <summary>
        /// Forwards hover events to the button item bound to the hovered element.
        /// </summary>
        private void OnButtonMouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            ((FavoritesViewModel.FavoriteButtonStruct)((FrameworkElement)sender).DataContext).OnMouseEnter(sender, e);
        }

        private void OnButtonMouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            ((FavoritesViewModel.FavoriteButtonStruct)((FrameworkElement)sender).DataContext).OnMouseLeave();
        }

        public void TransitionToThisData(object dataContext)
        {
            SetNewContent(dataContext);
        }

        /// <summary>
        /// Each call loads a fresh element from the MiddleContent template and puts it into
        /// TransitionBox, so a new element replaces the old one on each change, both on load and
        /// through TransitionToThisData.
        /// </summary>
        private void SetNewContent(object dataContext)
        {
            var newContent = (FrameworkElement)TransitionTemplate.LoadContent();
            newContent.DataContext = dataContext;
            TransitionBox.Content = newContent;
        }
    }


}
