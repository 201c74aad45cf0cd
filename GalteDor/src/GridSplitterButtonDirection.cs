/*
 * Three direction values for a grid splitter button: Up, Down, or Both.
 */
namespace GalteDor {
	public enum GridSplitterButtonDirection {
		Up,
		Down,
		Both
	}
}
