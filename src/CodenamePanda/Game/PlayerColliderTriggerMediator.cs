using strange.extensions.mediation.impl;

namespace CodenamePanda.Game
{
	/// <summary>
	/// An enemy's touch destroys the player unless the shield is up.
	/// </summary>
	public class PlayerColliderTriggerMediator : Mediator
	{
		[Inject] public PlayerColliderTriggerView view { get; set; }
		[Inject] public IPlayerModel playerModel { get; set; }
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
			if (!playerModel.shieldActivated)
				globalDestroyPlayerSignal.Dispatch();
		}
	}
}
