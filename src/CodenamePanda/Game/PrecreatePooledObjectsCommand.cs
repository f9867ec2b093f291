/*
 * Fills the bomb and explosion pools before play, using counts from the common config. Each object
 * is taken from its pool, parented under its holder and deactivated. All objects are returned only
 * after the loop, so no request can be served by an object returned in the same loop.
 */
using strange.extensions.pool.api;
using strange.extensions.command.impl;
using UnityEngine;
using System.Collections.Generic;

namespace CodenamePanda.Game
{
	public class PrecreatePooledObjectsCommand : Command
	{

		[Inject(GameElement.BOMBS_HOLDER)]
		public GameObject bombsHolder { get ; set; }

		[Inject(GameElement.BOMB_OBJECT)]
		public IPool<GameObject> bombObjectPool { get; set; }

		[Inject(GameElement.EXPLOSIONS_HOLDER)]
		public GameObject explosionsHolder { get; set; }

		[Inject(GameElement.BOMB_EXPLOSION_OBJECT_POOL)]
		public IPool<GameObject> bombExplosionObjectPool { get; set; }

		[Inject]
		public ICommonConfig commonConfig { get; set; }

		//Resources
		private List<GameObject> bombs = new List<GameObject>();
		private List<GameObject> explosions = new List<GameObject>();

		public override void Execute()
		{
			PrecreateBombs(commonConfig.precreatedBombsCount);
			PrecreateExplosions(commonConfig.precreatedExplosionsCount);
		}

		private void PrecreateExplosions(int count)
		{
			for(int i = 0; i < count; i++)
			{
				explosions.Add(CreateExplosion());
			}
			
			foreach(GameObject explosion in explosions)
			{
				bombExplosionObjectPool.ReturnInstance(explosion);
			}
		}
		
		private GameObject CreateExplosion()
		{
			GameObject explosion = bombExplosionObjectPool.GetInstance();
			explosion.transform.parent = explosionsHolder.transform;
			explosion.SetActive(false);
			return explosion;
		}
		
		private void PrecreateBombs(int count)
		{
			for(int i = 0; i < count; i++)
			{
				bombs.Add(CreateBomb());
			}
			
			foreach(GameObject bomb in bombs)
			{
				bombObjectPool.ReturnInstance(bomb);
			}
		}
		
		private GameObject CreateBomb()
		{			
			// count is the number of idle bombs before this request. A BombView is added only when
			// count was zero, so a pooled bomb taken back out does not get a second one. Example:
			// with an empty pool, the first call sees 0 and adds the view.
			int count = bombObjectPool.available;
			GameObject bomb = bombObjectPool.GetInstance();
			bomb.transform.parent = bombsHolder.transform;
			bomb.SetActive(false);
			
			if(count == 0)
			{
				bomb.AddComponent<BombView>();
			}
			return bomb;
		}
	}
}
