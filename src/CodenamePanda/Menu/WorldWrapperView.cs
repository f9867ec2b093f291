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

		private Vector3 GetWorldPosAtViewportPoint(float vx, float vy) {
			Ray ray = Camera.main.ViewportPointToRay(new Vector3(vx, vy, 0));
			Plane ground = new Plane(Vector3.up, Vector3.zero);
			float distance;
			ground.Raycast(ray, out distance);
			return ray.GetPoint(distance);
		}

		public void setLevelMarks(int worldUnlocked, int levelUnlocked){
			
			if(worldUnlocked == 3 && levelUnlocked == 0)
			{
				worldUnlocked = 2;
				levelUnlocked = 9;
			}

			if(WorldID == worldUnlocked){
				List<Transform> _listLevelMarks = transform.FindChildrenByTag("LEVEL_MARK");
				foreach(Transform levelMark in _listLevelMarks){
					LevelSelectorView lSel = (LevelSelectorView)levelMark.GetComponent(typeof(LevelSelectorView));
					if(lSel.levelID <= levelUnlocked){
						levelMark.gameObject.renderer.material = unlockedMaterial;
						
						lSel.enabled = true;
						lSel.isUnlocked = true;
						lSel.collider.enabled = true;
					}
					
					if(lSel.levelID == levelUnlocked){
					
						Vector3 posRay = GetWorldPosAtViewportPoint(0.5f, 0.5f);
						groundCamOffset = Camera.main.transform.position - posRay;

						camTarget = Camera.main.transform.position;
						Vector3 adjPosY = (lSel.transform.position + groundCamOffset);
						camTarget.z = adjPosY.z;
						Camera.main.transform.position = camTarget;
						
						GameObject arrow = GameObject.Find("Arrow");
					
						Vector3 arrowPosition = new Vector3(lSel.transform.position.x, arrow.transform.position.y , lSel.transform.position.z + 1f);
						arrow.transform.position = arrowPosition;
						
						
					}
					
				}
			}else if(WorldID < worldUnlocked){
				List<Transform> _listLevelMarks = transform.FindChildrenByTag("LEVEL_MARK");
				foreach(Transform levelMark in _listLevelMarks){
					LevelSelectorView lSel = (LevelSelectorView)levelMark.GetComponent(typeof(LevelSelectorView));
					
					levelMark.gameObject.renderer.material = unlockedMaterial;
					
					lSel.enabled = true;
					lSel.isUnlocked = true;
					lSel.collider.enabled = true;
					
				}


			}

			if(WorldID == 5){
				List<Transform> _listLevelMarks = transform.FindChildrenByTag("LEVEL_MARK");
				foreach(Transform levelMark in _listLevelMarks){
					LevelSelectorView lSel = (LevelSelectorView)levelMark.GetComponent(typeof(LevelSelectorView));
					levelMark.gameObject.renderer.material = unlockedMaterial;
					
					lSel.enabled = true;
					lSel.isUnlocked = true;
					lSel.collider.enabled = true;
				}
			}

		}

		public void openFirstLevel(){

			List<Transform> _listLevelMarks = transform.FindChildrenByTag("LEVEL_MARK");
			foreach(Transform levelMark in _listLevelMarks){
				LevelSelectorView lSel = (LevelSelectorView)levelMark.GetComponent(typeof(LevelSelectorView));
				
				if(lSel.levelID == 0){
					lSel.enabled = true;
					lSel.isUnlocked = true;
					lSel.collider.enabled = true;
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
