/*
 * Drives an enemy character. On registration it starts a pausable loop that runs once per tick.
 * Each tick it refreshes the walk animation, picks a path to a random position whenever the
 * previous walk has ended, and hands that path to the movement control, which moves the character
 * controller. When the view reports the character's death, the mediator stops that loop and
 * schedules the object's removal. It then updates the score and achievement counters and signals
 * level completion when the last counted enemy falls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.mediation.impl;
using CodenamePanda.Api;

namespace CodenamePanda.Game
{
    public class AIMovementMediator : Mediator
    {

        private CharacterController characterController;
        private List<Vector3> path;
        private CoroutineNode coroutine;

        [Inject]
        public AIMovementView view { get; set; }

        [Inject]
        public IPathFinder pathFinder { get; set; }

        [Inject]
        public IRoutineRunner routineRunner { get; set; }

        [Inject]
        public IMovementControl movementControl { get; set; }

        [Inject]
        public ICommonConfig commonConfig { get; set; }

        [Inject]
        public ShowCompletedSignal showCompleteSignal { get; set; }

        public override void OnRegister()
        {
            view.Init();
            characterController = GetComponent<CharacterController>();
            // The handle is kept so that OnDestroyCharacter can remove this loop.
            coroutine = routineRunner.StartPausableCoroutine(UpdateMovement());
            view.destroyCharacterSignal.AddListener(OnDestroyCharacter);
        }

        public override void OnRemove()
        {
            view.destroyCharacterSignal.RemoveListener(OnDestroyCharacter);
        }

        private IEnumerator UpdateMovement()
        {
            while (true)
            {
                

                view.SetInput(0);
                if(!movementControl.IsMovingInPath)
                {
                    // MovePath only starts a walk for a path reference it has not accepted before,
                    // so each new list returned here begins a fresh walk. The cast requires
                    // GetPath to hand back a List<Vector3>.
                    path = (List<Vector3>)pathFinder.GetPath(transform.position, pathFinder.GetRandomPosition());                    
                }
                // This is called every tick, even mid-walk, because MovePath applies the current
                // step velocity through SimpleMove on each call. A view.Speed below 2 gives 1.25,
                // otherwise 1.5; for example, view.Speed 1.8 walks at 1.25 and view.Speed 2 at
                // 1.5.
                movementControl.MovePath(path,pathFinder.GetWaypointNetwork(), gameObject, characterController, view.Speed<2?1.25f:1.5f);
                
                yield return null;
            }
        }

        private void OnDestroyCharacter()
        {
            routineRunner.RemovePausableCoroutine(coroutine);
            Destroy(gameObject, commonConfig.timeAfterDeadCharactersDisappear);
            Score.enemyCounter++;

	    if(tag == "BOSS") {

	 	GamesServicesManager.Instance.UnlockAchievement("KILL_BOSS_ACHIEVEMENT_ID");
	    }

            // Three entries of ForKilledEnemies are each advanced by one kill, so that array needs
            // at least three elements.
            GamesServicesManager.Instance.IncrementAchievement(GamesServicesManager.Achievements.ForKilledEnemies[0], 1);
            GamesServicesManager.Instance.IncrementAchievement(GamesServicesManager.Achievements.ForKilledEnemies[1], 1);
            GamesServicesManager.Instance.IncrementAchievement(GamesServicesManager.Achievements.ForKilledEnemies[2], 1);

            GameWorldLevel.enemyCounter--;
            // Completion is reported only when the win condition is 0 and this decrement brings
            // the level's enemy counter to exactly 0.
            if (GameWorldLevel.wincon == 0 && GameWorldLevel.enemyCounter == 0)
            {
                showCompleteSignal.Dispatch(string.Empty);
            }

        }

    }
}
