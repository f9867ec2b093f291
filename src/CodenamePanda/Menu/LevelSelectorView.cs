using System;
using UnityEngine;
using UnityEngine.EventSystems;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace CodenamePanda.Menu
{
	/// <summary>
	/// A level mark on the menu map. An unlocked mark opens the preparation popup of its level when
	/// it is clicked; marks sort by their index world*10+level.
	/// </summary>
	public class LevelSelectorView : View, IPointerClickHandler, IComparable<LevelSelectorView>
	{
		public int WorldID;
		public int levelID;
		public PreparationPopup preparationPopup;

		public bool isUnlocked { get; set; }
		public bool popupShown { get; set; }

		internal Signal clickSignal = new Signal();

		public void performClick()
		{
			if (!isUnlocked)
				return;
			popupShown = true;
			clickSignal.Dispatch();
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			performClick();
			MenuTutorialView tutorial = GetComponent<MenuTutorialView>();
			if (isUnlocked && tutorial != null && tutorial.Open())
				disableInputForPopup();
		}

		public void disableInputForPopup()
		{
			collider.enabled = false;
			UnityEngine.Object.FindObjectOfType<LevelSelectorGUI>().childPopupShown = true;
		}

		public void enableInputForPopup()
		{
			collider.enabled = true;
			UnityEngine.Object.FindObjectOfType<LevelSelectorGUI>().childPopupShown = false;
		}

		public int CompareTo(LevelSelectorView other)
		{
			return (WorldID * 10 + levelID).CompareTo(other.WorldID * 10 + other.levelID);
		}
	}
}
