/*
 * Shows one tutorial panel chosen by a string key and, for controller or mouse-keyboard input,
 * sets the sprite of the matching key hint. Activate is driven by the public constants; an unknown
 * key matches no case and does nothing. After showing a panel, it selects the first Button in the
 * panel's children so that controller or keyboard navigation starts there. DeactivateAll hides the
 * five panels but leaves the key-hint images and Movement in whatever state Activate left them.
 */
using System.Collections.Generic;
using Assets.CodenamePanda.Scripts.API;
using CodenamePanda;
using CodenamePanda.Api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour
{
	public const string First = "FIRST";
	public const string Boss = "BOSS";
    public const string TNT = "TNT";
	public const string Detonator = "DETONATOR";
	public const string Shield = "SHIELD";

	public Sprite butA;
	public Sprite butB;
	public Sprite butX;
	public Sprite butY;
	public Sprite butSpace;
	public Sprite butCtrl;
	public Sprite butShift;

	public GameObject tutorial1;
	public GameObject tutorial9;
	public GameObject tutorialdetonator;
	public GameObject tutorialtnt;
	public GameObject tutorialshield;
	public GameObject Movement;
	public Image KeyBomb;
	public Image KeyShield;
	public Image KeyDetonator;

    //GLOBAL LOGIC
    public void Activate(string tutorial)
	{
		switch (tutorial) {
		case 	Tutorial.First:
			// Touch input matches no inner case, so the panel appears with no key hint set and
			// Movement left as it is.
			switch (InputVariant.GetInputVariant ()) {
			case InputMethod.CONTROLLER:
				// For controller or keyboard input, the movement hint is hidden and replaced by
				// the bomb key's button sprite.
				Movement.SetActive (false);
				KeyBomb.sprite = butA;
				KeyBomb.gameObject.SetActive (true);
				break;
			case InputMethod.MOUSEKEYBOARD:
				Movement.SetActive (false);
				KeyBomb.sprite = butSpace;
				KeyBomb.gameObject.SetActive (true);
				break;
			}
			tutorial1.SetActive (true);
			// Select comes after SetActive because GetComponentInChildren skips inactive objects
			// by default, so searching first could find no button.
			tutorial1.GetComponentInChildren<Button> ().Select ();
			break;
		// The Boss and TNT panels have no input-specific key hint.
		case 	Tutorial.Boss:
			tutorial9.SetActive (true);
			tutorial9.GetComponentInChildren<Button> ().Select ();
			break;
        case Tutorial.Detonator:
            // The controller maps the detonator to the X button sprite, and the keyboard maps it
            // to Ctrl.
            switch (InputVariant.GetInputVariant())
            {
                case InputMethod.CONTROLLER:
                    KeyDetonator.sprite = butX;
                    KeyDetonator.gameObject.SetActive(true);
                    break;
                case InputMethod.MOUSEKEYBOARD:
                    KeyDetonator.sprite = butCtrl;
                    KeyDetonator.gameObject.SetActive(true);
                    break;
            }
			tutorialdetonator.SetActive (true);
			tutorialdetonator.GetComponentInChildren<Button> ().Select ();
			break;
		case Tutorial.TNT:
			tutorialtnt.SetActive (true);
			tutorialtnt.GetComponentInChildren<Button> ().Select ();
			break;
        case Tutorial.Shield:
            // The controller maps the shield to the Y button sprite, and the keyboard maps it to
            // Shift.
            switch (InputVariant.GetInputVariant())
            {
                case InputMethod.CONTROLLER:
                    KeyShield.sprite = butY;
                    KeyShield.gameObject.SetActive(true);
                    break;
                case InputMethod.MOUSEKEYBOARD:
                    KeyShield.sprite = butShift;
                    KeyShield.gameObject.SetActive(true);
                    break;
            }
            tutorialshield.SetActive (true);
			tutorialshield.GetComponentInChildren<Button> ().Select ();
			break;
		}
    }

    public void DeactivateAll()
    {
        tutorial1.SetActive(false);
        tutorial9.SetActive(false);
        tutorialdetonator.SetActive(false);
        tutorialtnt.SetActive(false);
        tutorialshield.SetActive(false);
    }

}
