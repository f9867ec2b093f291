/*
 * Handles the pickup of a collectable item. When its view reports that the player touched it, the
 * item type is credited to game-service achievements and the score counter, then recorded in the
 * collectables model. If sounds are on, a sound plays through the player, and then the item object
 * is destroyed. The view's destroy signal removes the object without any of that bookkeeping.
 */
using System;
using UnityEngine;
using strange.extensions.mediation.impl;
using CodenamePanda.Api;

namespace CodenamePanda.Game
{
    public class CollectableMediator : Mediator
    {
        [Inject] public CollectableView view { get; set; }
        [Inject] public ICollectablesModel collectablesModel { get; set; }
        [Inject] public IRoutineRunner routineRunner { get; set; }
        [Inject] public ICommonConfig commonConfig { get; set; }

        private AudioSource audioItem;

        public override void OnRegister()
        {
            // Init runs before the listeners are added, so the view's child and popup references
            // are set when a trigger arrives.
            view.Init();
            view.collectItemSignal.AddListener(OnCollectItem);
            view.destroyItemSignal.AddListener(OnDestroyItem);
        }

        public override void OnRemove()
        {
            view.collectItemSignal.RemoveListener(OnCollectItem);
            view.destroyItemSignal.RemoveListener(OnDestroyItem);
        }

        private void OnCollectItem(CollectableType collectableType)
        {
            // Diamonds and gold each advance three tiered achievements and count toward
            // Score.collectibleCounter; gold adds 100 per item, which matches the 100-per-item
            // gold caption in DataView. Flame, speed and bomb advance one achievement by a literal
            // id. Any other type, such as TNT, detonator or shield, only reaches the model.
            switch (collectableType)
            {
                case CollectableType.DIAMOND_ITEM:
                    GamesServicesManager.Instance.IncrementAchievement(GamesServicesManager.Achievements.CollectingDiamonds[0], 1);
                    GamesServicesManager.Instance.IncrementAchievement(GamesServicesManager.Achievements.CollectingDiamonds[1], 1);
                    GamesServicesManager.Instance.IncrementAchievement(GamesServicesManager.Achievements.CollectingDiamonds[2], 1);
                    Score.collectibleCounter++;

                    break;
                case CollectableType.GOLD_ITEM:
                    GamesServicesManager.Instance.IncrementAchievement(GamesServicesManager.Achievements.CollectingGold[0], 100);
                    GamesServicesManager.Instance.IncrementAchievement(GamesServicesManager.Achievements.CollectingGold[1], 100);
                    GamesServicesManager.Instance.IncrementAchievement(GamesServicesManager.Achievements.CollectingGold[2], 100);
                    Score.collectibleCounter++;
                    break;
                case CollectableType.FLAME_ITEM:
                    GamesServicesManager.Instance.IncrementAchievement("ACHIEVEMENT_ID_FLAME_ITEM", 1);
                    break;
                case CollectableType.SPEED_ITEM:
                    GamesServicesManager.Instance.IncrementAchievement("ACHIEVEMENT_ID_SPEED_ITEM", 1);
                    break;
                case CollectableType.BOMB_ITEM:
                    GamesServicesManager.Instance.IncrementAchievement("ACHIEVEMENT_ID_BOMB_ITEM", 1);
                    break;
                default:
                    break;
            }

            // The model is updated for every type, including those the switch skips.
            collectablesModel.Collect(collectableType);

            if (commonConfig.soundsOn)
            {
                // The player's AudioSource plays the sound (one is added if it has none), because
                // this item is destroyed next and cannot play the sound itself.
                GameObject player = GameObject.FindGameObjectWithTag("Player");
                audioItem = player.GetComponent<AudioSource>() ?? player.AddComponent<AudioSource>();
                audioItem.clip = Resources.Load("sounds/039027907-xylo-mallet-complete-sound-6-p") as AudioClip;
                audioItem.Play();
            }

            // Removes the whole item object. Unity defers destruction to the end of the frame, so
            // the view's trigger handler still finishes its tutorial check.
            UnityEngine.Object.Destroy(this.gameObject);
        }

        private void OnDestroyItem()
        {
            UnityEngine.Object.Destroy(this.gameObject);
        }


    }
}
