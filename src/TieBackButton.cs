/*
 * Lets Escape, and the controller B button while a controller is the input, click this object's
 * Button while it is interactable. An instance fires only if no other active instance has a higher
 * priority, so an upper-layer button wins over the menu behind it. triggerOnUp picks release
 * instead of press.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using UnityEngine.EventSystems;
using CodenamePanda;
using CodenamePanda.Api;

/// <summary>
/// Add to all scripts that will induce action to to button.
/// </summary>
public class TieBackButton : MonoBehaviour
{
    public bool triggerOnUp; public bool ignoreBButton; public int priority;

    UnityEngine.UI.Button button;

    void Start()
    {
        // button stays null when no Button is on this object, and Update then does nothing.
        this.button = this.gameObject.GetComponent<UnityEngine.UI.Button>();
    }
    void Update()
    {
        if (button == null)
            return;

        if (!button.interactable)
            return;

        if (InputVariant.GetInputVariant() == InputMethod.CONTROLLER && !ignoreBButton)
        {
            if ((Singleton<PadController>.Instance.isReleased(ControllerButtons.BUTB) && triggerOnUp) ||
                (Singleton<PadController>.Instance.isPressed(ControllerButtons.BUTB) && !triggerOnUp))
            { //only trigger one
                // Scans every active instance, including those whose buttons are not interactable;
                // equal priorities do not block, so two instances at one priority both click.
                TieBackButton[] buttons = FindObjectsOfType<TieBackButton>();
                foreach (var item in buttons)
                {
                    if (item != this)
                    {
                        //favor button in greater layer over menu reaction
                        if (item.priority > this.priority)
                        {
                            return;
                        }
                    }
                }
                this.button.onClick.Invoke();
                // Returning here keeps Escape from also firing in the same frame.
                return;
            }

        }

        // Escape is checked for every input method, including a controller on frames when B did
        // not fire.
        if ((Input.GetKeyUp(KeyCode.Escape) && triggerOnUp) ||
            (Input.GetKeyDown(KeyCode.Escape) && !triggerOnUp))
        {
            TieBackButton[] buttons = FindObjectsOfType<TieBackButton>();
            foreach (var item in buttons)
            {
                if (item != this)
                {
                    //favor button in greater layer over menu reaction
                    if (item.priority > this.priority)
                    {
                        return;
                    }
                }
            }
            this.button.onClick.Invoke();
        }
    }
}
