/*
 * Removes the highlight look from a button while input is touch and restores it otherwise. Awake
 * saves the original colours or sprites for the button's transition type. OnEnable applies the
 * state for the current input method and subscribes to input changes, and OnDisable unsubscribes.
 * OnInputMethodChanged applies the same rules using the method carried by the event.
 */
using UnityEngine;
using UnityEngine.UI;
using CodenamePanda;
using CodenamePanda.Api;

public class TouchHighlightedColour : MonoBehaviour
{
	private ColorBlock originalColors;
	private SpriteState originalSprites;

	
	void OnEnable()
	{
		Selectable selectable = GetComponent<Selectable>();
		
		if(InputVariant.GetInputVariant() == InputMethod.TOUCH)
		{
			switch (selectable.transition)
			{
			case Selectable.Transition.ColorTint:
				ColorBlock tempColors = selectable.colors;
				// Setting the highlight colour equal to normal makes highlighting invisible.
				tempColors.highlightedColor = tempColors.normalColor;
				selectable.colors = tempColors;
				break;
				
			case Selectable.Transition.SpriteSwap:
				SpriteState tempSprites = selectable.spriteState;
				// With no highlighted sprite, nothing is swapped on highlight.
				tempSprites.highlightedSprite = null;
				selectable.spriteState = tempSprites;
				break;
			}
		}
		else
		{
			switch (selectable.transition)
			{
			case Selectable.Transition.ColorTint:
				selectable.colors = originalColors;
				break;
				
			case Selectable.Transition.SpriteSwap:
				selectable.spriteState = originalSprites;
				break;
			}
		}

		// Subscribed only while enabled, so a switch between touch and other input updates the
		// look at once.
		EventManager.instance.AddListener<InputChangeEvent> (OnInputMethodChanged);
	}


    void OnDisable()
    {
		EventManager.instance.RemoveListener<InputChangeEvent> (OnInputMethodChanged);
    }

	void Awake()
	{
		Selectable selectable = GetComponent<Selectable>();
		
		// Only the settings of the transition in use at Awake are saved; other transition types
		// are left untouched everywhere.
		switch (selectable.transition)
		{
		case Selectable.Transition.ColorTint:
			originalColors = selectable.colors;
			break;
			
		case Selectable.Transition.SpriteSwap:
			originalSprites = selectable.spriteState;
			break;
		}
	}

    public void OnInputMethodChanged(InputChangeEvent e)
    {
		Selectable selectable = GetComponent<Selectable>();
		
		if(e.inputMethod == InputMethod.TOUCH)
		{
			switch (selectable.transition)
			{
			case Selectable.Transition.ColorTint:
				ColorBlock tempColors = selectable.colors;
				tempColors.highlightedColor = tempColors.normalColor;
				selectable.colors = tempColors;
				break;
				
			case Selectable.Transition.SpriteSwap:
				SpriteState tempSprites = selectable.spriteState;
				tempSprites.highlightedSprite = null;
				selectable.spriteState = tempSprites;
				break;
			}
		}
		else
		{
			switch (selectable.transition)
			{
			case Selectable.Transition.ColorTint:
				selectable.colors = originalColors;
				break;
				
			case Selectable.Transition.SpriteSwap:
				selectable.spriteState = originalSprites;
				break;
			}
		}
    }
}
