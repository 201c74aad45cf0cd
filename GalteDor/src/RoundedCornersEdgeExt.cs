/*
 * Same five values as RoundedCornersEdge, but a distinct type, so converting between them needs an
 * explicit cast.
 */
namespace GalteDor {
	public enum RoundedCornersEdgeExt {
		None, Left, Top, Right, Bottom
	}
}
