/*
 * Creates every PICKABLE_ITEM from the level data under the items holder and tags it Item. Each
 * prefab is loaded from the collectables folder in Resources, and ArgumentNullException is thrown
 * if it is missing.
 */
using System;
using System.Linq;
using CodenamePanda.Api;
using CodenamePanda.Game;
using UnityEngine;
using strange.extensions.command.impl;

namespace CodenamePanda.Game
{
    public class PlaceItemsCommand : Command
    {
        [Inject]
        public ILevelData levelData { get; set; }

        [Inject]
        public ICommonConfig commonConfig { get; set; }

        [Inject(GameElement.ITEMS_HOLDER)]
        public GameObject itemsHolder { get; set; }

        public override void Execute()
        {
            var pickableItems = levelData.levelObjects.Where(l => l.category == LevelObjectCategory.PICKABLE_ITEM).ToArray();

            foreach (var pickableItem in pickableItems)
            {
                // If a DESTROYABLE_WALL object has exactly the same position, the item starts with
                // its first child hidden; otherwise that child is shown.
                bool isActive = levelData.levelObjects.Where(l =>l.position.Equals(pickableItem.position) && l.category.Equals(LevelObjectCategory.DESTROYABLE_WALL)).FirstOrDefault() == null;

                CreatePickableItem(pickableItem, isActive);
            }
        }

        private void CreatePickableItem(LevelObject pickableItem, bool isActive)
        {
            GameObject newPickableItem = Resources.Load(commonConfig.collectablesLocation + pickableItem.objectName) as GameObject;
            if (newPickableItem == null)
            {
                throw new ArgumentNullException("collectable", "No character was found in Resources: " + pickableItem.objectName);
            }

            GameObject gameObject = UnityEngine.Object.Instantiate(newPickableItem, pickableItem.position, pickableItem.rotation) as GameObject;
            gameObject.tag = "Item";
            gameObject.transform.parent = itemsHolder.transform;
            // The prefab must have at least one child. Only that first child is toggled, and the
            // item object itself stays active.
            gameObject.transform.GetChild(0).gameObject.SetActive(isActive);
        }

        
    }
}
