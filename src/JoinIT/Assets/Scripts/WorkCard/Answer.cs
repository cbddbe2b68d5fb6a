/// <summary>
/// Lists three values, Empty, Right and Wrong, for an answer's state.
/// </summary>
public enum Answer {
	Empty,
	Right,
	Wrong
}
