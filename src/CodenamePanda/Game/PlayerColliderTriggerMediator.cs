using CodenamePanda.Api;
using strange.extensions.mediation.impl;

namespace CodenamePanda.Game
{
	/// <summary>
	/// An enemy's touch hurts the player as a blast does, unless the player's shield is up: the
	/// last hit destroys the character and fails the level.
	/// </summary>
	public class PlayerColliderTriggerMediator : Mediator
	{
		[Inject] public PlayerColliderTriggerView view { get; set; }
		[Inject] public GlobalDestroyPlayerSignal globalDestroyPlayerSignal { get; set; }

		public override void OnRegister()
		{
			view.enemyTouchedSignal.AddListener(OnEnemyTouched);
		}

		public override void OnRemove()
		{
			view.enemyTouchedSignal.RemoveListener(OnEnemyTouched);
		}

		private void OnEnemyTouched()
		{
			PlayerMovementView player = GetComponentInParent<PlayerMovementView>();
			if (player.isShieldActivated)
				return;
			if (GameWorldLevel.hp <= 1)
				player.destroyCharacterSignal.Dispatch();
			else
				globalDestroyPlayerSignal.Dispatch();
		}
	}
}
