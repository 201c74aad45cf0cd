using System.Windows;
using System.Windows.Controls;

namespace GalteDor.Transitions {
	/// <summary>
	/// A content control that plays the transition its TransitionSelector picks whenever its
	/// content changes; without a selector the content just changes.
	/// </summary>
	public class TransitionElement : ContentControl {
		public static readonly DependencyProperty TransitionSelectorProperty =
			DependencyProperty.Register( "TransitionSelector", typeof( ITransitionSelector ), typeof( TransitionElement ) );

		public ITransitionSelector TransitionSelector {
			get { return ( ITransitionSelector )GetValue( TransitionSelectorProperty ); }
			set { SetValue( TransitionSelectorProperty, value ); }
		}

		protected override void OnContentChanged( object oldContent, object newContent ) {
			base.OnContentChanged( oldContent, newContent );
			var transition = TransitionSelector == null ? null : TransitionSelector.SelectTransition( oldContent, newContent );
			var element = newContent as UIElement;
			if ( transition != null && element != null ) {
				transition.Begin( element );
			}
		}
	}
}
