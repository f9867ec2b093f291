/*
 * Reverses the pause by resuming objects under the context view and the game timer, then setting
 * Time.timeScale back to 1 for normal speed.
 */
using CodenamePanda.Api;
using CodenamePanda.Game;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using UnityEngine;

namespace CodenamePanda.Game
{
    public class GameUnpausedCommand : Command
    {
        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject contextView { get; set; }

        public override void Execute()
        {
            contextView.transform.PauseObjectsInHierarchy(false);
            GameTime.Resume();
            Time.timeScale = 1;
        }
    }
}
