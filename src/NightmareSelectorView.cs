/*
 * Tints a non-interactable button light green while it is selected and restores the colour
 * captured in Awake when it loses selection.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class NightmareSelectorView : MonoBehaviour, ISelectHandler, IDeselectHandler {
	[HideInInspector]
	public int WorldID = 99;
	public int levelID;

    private Button button;
    private Color originalDisabled;
    private Image image;

    private Color selectedDisabled = new Color32(140, 255, 140, 255);

    public void OnDeselect(BaseEventData eventData)
    {
        image.color = originalDisabled;
    }

    public void OnSelect(BaseEventData eventData)
    {
        if (!button.interactable)
        {
            image.color = selectedDisabled;
        }
    }

	void Awake()
	{
		button = GetComponent<Button>();
		image = GetComponent<Image>();
        // Captured once, so colour changes made after Awake are overwritten on deselect.
        originalDisabled = image.color;
	}
}
