/*
 * Contract that picks a Transition from the outgoing and incoming content objects.
 */
namespace GalteDor.Transitions {
	public interface ITransitionSelector {
		Transition SelectTransition( object oldContent, object newContent );
	}
}
