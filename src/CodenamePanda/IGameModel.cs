/*
 * Game model holding the path of the currently loaded level.
 */
namespace CodenamePanda
{
	public interface IGameModel
	{
		string loadedLevelPath { get; set; }
	}
}
