/*
 * Starts the helper's InvokeShieldTimer as a pausable coroutine using duration, which defaults to
 * 10. Because it is pausable, StopAllPausableCoroutines on level load also stops it.
 */
using CodenamePanda.Api;
using CodenamePanda.Game;
using strange.extensions.command.impl;
using UnityEngine;

namespace CodenamePanda.Game
{
    public class SetShieldCommand : Command
    {
        public float duration = 10;

        [Inject]
        public IRoutineRunner routineRunner { get; set; }
        
        [Inject]
        public ICoroutineHelper coroutineHelper { get; set; }
       
        [Inject]
        public ICommonConfig commonConfig { get; set; }

        [Inject(GameElement.PLAYER_HOLDER)]
        public GameObject playerHolder { get; set; }
        
        public override void Execute()
        {
            routineRunner.StartPausableCoroutine(coroutineHelper.InvokeShieldTimer(duration));
        }

    }
}
