/*
 * Chooses the transition for the favorites center content: the second configured transition when
 * the new content's view model still shows its default preview header, otherwise the first.
 */
using System.Windows;
using GalteDor.Transitions;

namespace Obbera.Modules.ProgramSettings
{
    public class FavoritesCenterTransitionSelector : ChoiceTransitionSelector
    {
        protected override Transition InnerSelection(object oldContent, object newContent)
        {
            var newFrame = newContent as FrameworkElement;
            // Content without a favorites model falls back to the first transition.
            if (newFrame == null)
                return Transitions[0];


            var model = newFrame.DataContext as FavoritesViewModel;
            if (model == null)
                return Transitions[0];

            if (model.PreviewHeaderText.Equals(model.DefaultPreviewHeaderText))
                return Transitions[1];
            else
                return Transitions[0];
        }
    }
}
