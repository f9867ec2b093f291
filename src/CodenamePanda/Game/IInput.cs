/*
 * Input source that reports its current state as a single int.
 */
namespace CodenamePanda.Game
{
	public interface IInput
	{
		int GetInput();
	}
}
