/*
 * Resets the enemy counters, then dispatches one CreateCharacterSignal for each CHARACTER object
 * in the level data. The character's name and AI type come from its object name's suffix, and each
 * NPC is counted toward the enemy totals.
 */
using System.Linq;
using CodenamePanda.Api;
using CodenamePanda.Game;
using strange.extensions.command.impl;

namespace CodenamePanda.Game
{
    public class CreateCharactersCommand : Command
    {
        [Inject]
        public CreateCharacterSignal createCharacterSignal { get; set; }

        [Inject]
        public ILevelData levelData { get; set; }

        [Inject]
        public ICommonConfig commonConfig { get; set; }

        public override void Execute()
        {
            GameWorldLevel.enemyCounter = 0;
            Score.enemyMax = 0;
            Score.enemyCounter = 0;
            var levelCharacter = levelData.levelObjects.Where(l => l.category == LevelObjectCategory.CHARACTER).ToArray();

            foreach (var character in levelCharacter)
            {
                CreateCharacter(character);
            }
        }

        /// <summary>
        /// Starts as an NPC with an empty name, so a name with neither suffix is dispatched that
        /// way and is not counted. The player check runs second, so a name ending in both suffixes
        /// becomes PLAYER but is still counted as an enemy. For example, with a 4-character suffix,
        /// a 10-character name keeps its first 6 characters.
        /// </summary>
        private void CreateCharacter(LevelObject character)
        {
            string characterName = string.Empty;
            AiType aiType = AiType.NPC;

            if (character.objectName.EndsWith(commonConfig.npcSuffix))
            {
                characterName = character.objectName.Substring(0, character.objectName.Length - commonConfig.npcSuffix.Length);
                aiType = AiType.NPC;
                GameWorldLevel.enemyCounter++;
                Score.enemyMax++;
            }

            if (character.objectName.EndsWith(commonConfig.playerSuffix))
            {
                characterName = character.objectName.Substring(0, character.objectName.Length - commonConfig.playerSuffix.Length);
                aiType = AiType.PLAYER;
            }

            createCharacterSignal.Dispatch(new CharacterData(characterName, aiType, character.position, character.rotation, character.HP, character.Power, character.Speed));
        }
    }
}
