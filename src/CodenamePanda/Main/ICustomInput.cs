namespace CodenamePanda.Main {
	/// <summary>
	/// Touches and the left mouse button read as one set of touches.
	/// </summary>
	public interface ICustomInput {
		int touchCount { get; }
		CustomTouch GetTouch(int index);
	}
}
