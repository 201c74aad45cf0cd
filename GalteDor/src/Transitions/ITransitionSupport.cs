/*
 * Contract for objects told to transition to the given data context object.
 */
namespace GalteDor.Transitions {
	public interface ITransitionSupport {
		void TransitionToThisData( object dataContext );
	}
}
