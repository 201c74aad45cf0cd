/*
 * Three choices for which side of a radio button is rounded: None, Left or Right.
 */
namespace GalteDor {
	public enum RadioButtonRoundedCorner {
		None,
		Left,
		Right
	}
}
