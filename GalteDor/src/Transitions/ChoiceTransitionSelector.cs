/*
 * SelectTransition passes both contents unchanged to InnerSelection, so each subclass alone
 * decides which transition, if any, plays.
 */
using System.Collections.ObjectModel;

namespace GalteDor.Transitions {
	/// <summary>
	/// Picks one of its Transitions; InnerSelection decides which.
	/// </summary>
	public abstract class ChoiceTransitionSelector : ITransitionSelector {
		private readonly Collection<Transition> _transitions = new Collection<Transition>();

		public Collection<Transition> Transitions {
			get { return _transitions; }
		}

		public Transition SelectTransition( object oldContent, object newContent ) {
			return InnerSelection( oldContent, newContent );
		}

		/// <summary>
		/// A null result makes TransitionElement switch content without any animation.
		/// </summary>
		protected abstract Transition InnerSelection( object oldContent, object newContent );
	}
}
