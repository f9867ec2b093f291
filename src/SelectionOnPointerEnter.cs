/*
 * Selects this object when the pointer enters it, if it is interactable or notInteractableToo is
 * set.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class SelectionOnPointerEnter : MonoBehaviour, IPointerEnterHandler {

	/// <summary>
	/// Keeps values saved under the older field name always.
	/// </summary>
	[FormerlySerializedAsAttribute("always")]
	public bool notInteractableToo;

	public void OnPointerEnter(PointerEventData eventData)
	{
		if (eventData.selectedObject != gameObject)
		{
			if (GetComponent<Selectable>().interactable)
			{
				EventSystem.current.SetSelectedGameObject(gameObject);
			}

			if(notInteractableToo)
			{
				EventSystem.current.SetSelectedGameObject(gameObject);
			}
		}
	}
}
