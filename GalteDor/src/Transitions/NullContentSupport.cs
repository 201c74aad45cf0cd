/*
 * Four null-content cases: None, Old, New, or Both.
 */
namespace GalteDor.Transitions {
	public enum NullContentSupport {
		None, Old, New, Both
	}
}
