/*
 * Keeps its game object active only while the current input method is one its flags allow,
 * rechecking on enable, on start and on each InputChangeEvent.
 */
using CodenamePanda;
using CodenamePanda.Api;
using UnityEngine;

public class InputDependentUI : MonoBehaviour
{
    public bool onTouch = false;
    public bool onKeyboard = false;
    public bool onController = false;


    public void OnEnable()
    {
        EventManager.instance.AddListener<InputChangeEvent>(OnInputChange);

        DoActivationCheck(InputVariant.GetInputVariant());
    }

    /// <summary>
    /// The listener is removed only on destroy, not on disable, so an object this script
    /// deactivated still hears input changes and can reactivate itself.
    /// </summary>
    public void OnDestroy()
    {
        EventManager.instance.RemoveListener<InputChangeEvent>(OnInputChange);
    }


    void Start()
    {
        DoActivationCheck(InputVariant.GetInputVariant());
    }


    void OnInputChange(InputChangeEvent e)
    {
        DoActivationCheck(e.inputMethod);
    }


    void DoActivationCheck(InputMethod inputMethod)
    {
        // && binds tighter than ||, so each method pairs with its own flag; touch input with
        // onTouch false hides the object.
        if (inputMethod == InputMethod.CONTROLLER && onController || inputMethod == InputMethod.MOUSEKEYBOARD && onKeyboard || inputMethod == InputMethod.TOUCH && onTouch)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
