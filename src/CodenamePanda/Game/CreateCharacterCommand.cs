/*
 * Spawns one character from the injected CharacterData. The prefab is loaded from Resources under
 * a folder chosen by AI type and instantiated at the given position and rotation. A player goes
 * under the player holder with movement, tag, layer and a power-based scale, and is passed to the
 * camera signal. An NPC goes under the NPC holder with a tag and AI values based on its power. A
 * missing folder setting or prefab throws ArgumentNullException.
 */
using System;
using CodenamePanda.Api;
using CodenamePanda.Game;
using strange.extensions.command.impl;
using UnityEngine;

namespace CodenamePanda.Game
{
    public class CreateCharacterCommand : Command
    {
        [Inject]
        public ICommonConfig commonConfig { get; set; }

        [Inject(GameElement.PLAYER_HOLDER)]
        public GameObject playerHolder { get; set; }

        [Inject(GameElement.NPC_HOLDER)]
        public GameObject npcHolder { get; set; }

        [Inject(GameElement.WAYPOINT_NETWORK_HOLDER)]
        public GameObject waypointNetworkHolder { get; set; }

        [Inject]
        public CharacterData characterData { get; set; }

        [Inject]
        public CameraActivationSignal cameraActivationSignal { get; set; }

        public override void Execute()
        {
            var character = getCharacter(characterData.characterName, characterData.position, characterData.rotation,
            characterData.aiType);

            if (characterData.aiType == AiType.PLAYER)
            {
                character.transform.parent = playerHolder.transform;
                character.AddComponent<PlayerMovementView>();
                character.tag = "Player";
                character.layer = LayerMask.NameToLayer("PLAYER");
                // Scale grows by 0.1 for each power level above 1, so power 1 gives 0.4 and power
                // 3 gives 0.6. The prefab must have a child named Panda.
                float scale = 0.4f + (GameWorldLevel.power-1) * 0.1f;
                character.transform.FindChild("Panda").transform.localScale = new Vector3(scale,scale,scale);
                cameraActivationSignal.Dispatch(character);
            }
            else
            {
                character.transform.parent = npcHolder.transform;
                character.layer = LayerMask.NameToLayer("NPC");

                // Powers 1 to 4 map to the tags NPC1 to NPC4, and any other value, such as 0 or 5,
                // becomes BOSS.
                switch (characterData.Power)
                {
                    case 1: character.tag = "NPC1"; break;
                    case 2: character.tag = "NPC2"; break;
                    case 3: character.tag = "NPC3"; break;
                    case 4: character.tag = "NPC4"; break;
                    default: character.tag = "BOSS"; break;                    
                }

                character.AddComponent<AIMovementView>();
                AIMovementView aiMovementView = (AIMovementView) character.GetComponent("AIMovementView");
                aiMovementView.HP = characterData.HP;
                // A BOSS gets Power 4 whatever its data value is, based on the tag set just above.
                aiMovementView.Power = character.tag == "BOSS" ? 4 : characterData.Power;
                aiMovementView.Speed = characterData.Speed;

                // The health bar must be somewhere among the prefab's children, and it gets the
                // same HP as the AI view.
                HealthBar healthBar = character.GetComponentInChildren<HealthBar>();
                healthBar.HP = characterData.HP;
            }
        }

        /// <summary>
        /// The Resources path is the folder and the name joined with no separator, so any needed
        /// slash must already be in the config folder values.
        /// </summary>
        private GameObject getCharacter(string characterName, Vector3 position, Quaternion rotation, AiType aiType)
        {
            string characterLocation = getCharacterLocation(aiType);
            GameObject newCharacter = Resources.Load(characterLocation + characterName) as GameObject;
            if (newCharacter == null)
            {
                throw new ArgumentNullException("character", "No character was found in Resources: " + characterData.characterName);
            }
            return UnityEngine.Object.Instantiate(newCharacter, position, rotation) as GameObject;
        }

        /// <summary>
        /// Only PLAYER and NPC have folders. Any other AiType, or an empty config value, leaves
        /// location empty and throws.
        /// </summary>
        private string getCharacterLocation(AiType aiType)
        {
            string location = string.Empty;
            switch (aiType)
            {
                case AiType.PLAYER:
                    location = commonConfig.characterLocationPlayer;
                    break;
                case AiType.NPC:
                    location = commonConfig.characterLocationNPC;
                    break;
            }

            if (string.IsNullOrEmpty(location))
            {
                throw new ArgumentNullException("characterLocation", "Character location is not set properly");
            }

            return location;
        }
    }
}
