/*
 * Four skew choices: None, Left, Right, or Both edges.
 */
namespace GalteDor {
	public enum SkewedEdge {
		None, Left, Right, Both
	}
}
