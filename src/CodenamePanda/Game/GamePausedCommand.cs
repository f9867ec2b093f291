/*
 * Pauses play in three places: objects under the context view, the game timer, and Unity's time
 * scale, which at 0 stops scaled time and physics.
 */
using CodenamePanda.Api;
using CodenamePanda.Game;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using UnityEngine;

namespace CodenamePanda.Game
{
    public class GamePausedCommand : Command
    {
        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject contextView { get; set; }

        public override void Execute()
        {
            contextView.transform.PauseObjectsInHierarchy(true);
            GameTime.Pause();
            Time.timeScale = 0;
        }
    }
}
