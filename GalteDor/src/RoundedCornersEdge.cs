/*
 * Five edge choices for rounded corners: None plus the four sides.
 */
namespace GalteDor {
	public enum RoundedCornersEdge {
		None, Left, Top, Right, Bottom
	}
}
