/*
 * Unlocks the level selectors of the world given by WorldID, based on the furthest world and level
 * reached, and moves the main camera and the "Arrow" object to the current level. setLevelMarks
 * finds the LEVEL_MARK children and sets each selector's material and enabled flags. In the
 * current world it unlocks levels up to the one reached. It unlocks every level in earlier worlds
 * and in world 5. openFirstLevel enables only level 0.
 */
using UnityEngine;
using System.Collections.Generic;
using CodenamePanda;

namespace CodenamePanda.Menu {
	public class WorldWrapperView : strange.extensions.mediation.impl.View {

		Vector3 groundCamOffset;
		Vector3 camTarget;
		Vector3 camSmoothDampV;

		public int WorldID;
		public Material unlockedMaterial;

		/// <summary>
		/// Casts a ray through the viewport point onto the plane y = 0 and returns where it hits.
		/// It is used with (0.5, 0.5) to find the ground under the screen center.
		/// </summary>
		private Vector3 GetWorldPosAtViewportPoint(float vx, float vy) {
			Ray ray = Camera.main.ViewportPointToRay(new Vector3(vx, vy, 0));
			Plane ground = new Plane(Vector3.up, Vector3.zero);
			float distance;
			ground.Raycast(ray, out distance);
			return ray.GetPoint(distance);
		}

		public void setLevelMarks(int worldUnlocked, int levelUnlocked){
			
			// Progress "3-0" is shown as world 2, level 9. The world with WorldID 2 then unlocks
			// levels 0 to 9 and focuses level 9, while the world with WorldID 3 unlocks nothing
			// here.
			if(worldUnlocked == 3 && levelUnlocked == 0)
			{
				worldUnlocked = 2;
				levelUnlocked = 9;
			}

			if(WorldID == worldUnlocked){
				List<Transform> _listLevelMarks = transform.FindChildrenByTag("LEVEL_MARK");
				foreach(Transform levelMark in _listLevelMarks){
					LevelSelectorView levelSelector = (LevelSelectorView)levelMark.GetComponent(typeof(LevelSelectorView));
					// The comparison is <=, so the level just reached is unlocked as well.
					if(levelSelector.levelID <= levelUnlocked){
						levelMark.gameObject.renderer.material = unlockedMaterial;
						
						levelSelector.enabled = true;
						levelSelector.isUnlocked = true;
						levelSelector.collider.enabled = true;
					}
					
					if(levelSelector.levelID == levelUnlocked){
					
						Vector3 posRay = GetWorldPosAtViewportPoint(0.5f, 0.5f);
						// This is the offset from the ground point at the screen center to the
						// camera. Only the camera's z is changed, to the level's z plus that
						// offset; x and y stay the same.
						groundCamOffset = Camera.main.transform.position - posRay;

						camTarget = Camera.main.transform.position;
						Vector3 adjustedPosition = (levelSelector.transform.position + groundCamOffset);
						camTarget.z = adjustedPosition.z;
						Camera.main.transform.position = camTarget;
						
						GameObject arrow = GameObject.Find("Arrow");
					
						// The arrow keeps its own height and is placed at the level's x, one unit
						// beyond the level in z.
						Vector3 arrowPosition = new Vector3(levelSelector.transform.position.x, arrow.transform.position.y , levelSelector.transform.position.z + 1f);
						arrow.transform.position = arrowPosition;
						
						
					}
					
				}
			}else if(WorldID < worldUnlocked){
				List<Transform> _listLevelMarks = transform.FindChildrenByTag("LEVEL_MARK");
				foreach(Transform levelMark in _listLevelMarks){
					LevelSelectorView levelSelector = (LevelSelectorView)levelMark.GetComponent(typeof(LevelSelectorView));
					
					levelMark.gameObject.renderer.material = unlockedMaterial;
					
					levelSelector.enabled = true;
					levelSelector.isUnlocked = true;
					levelSelector.collider.enabled = true;
					
				}


			}

			// World 5 unlocks all of its marks whatever the progress, even after the branches
			// above.
			if(WorldID == 5){
				List<Transform> _listLevelMarks = transform.FindChildrenByTag("LEVEL_MARK");
				foreach(Transform levelMark in _listLevelMarks){
					LevelSelectorView levelSelector = (LevelSelectorView)levelMark.GetComponent(typeof(LevelSelectorView));
					levelMark.gameObject.renderer.material = unlockedMaterial;
					
					levelSelector.enabled = true;
					levelSelector.isUnlocked = true;
					levelSelector.collider.enabled = true;
				}
			}

		}

		/// <summary>
		/// Enables the first selector whose levelID is 0 and then stops. Unlike setLevelMarks, it
		/// leaves the mark's material unchanged.
		/// </summary>
		public void openFirstLevel(){

			List<Transform> _listLevelMarks = transform.FindChildrenByTag("LEVEL_MARK");
			foreach(Transform levelMark in _listLevelMarks){
				LevelSelectorView levelSelector = (LevelSelectorView)levelMark.GetComponent(typeof(LevelSelectorView));
				
				if(levelSelector.levelID == 0){
					levelSelector.enabled = true;
					levelSelector.isUnlocked = true;
					levelSelector.collider.enabled = true;
					break;
				}

				
			}

		}
		
		void Update(){

		}

		void OnDestroy() {
			
		}
		
	}
}
