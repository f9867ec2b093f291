/*
 * Each frame, one back input is read: controller button B through PadController, or the Escape key
 * for other input methods. It closes the foremost open panel in a fixed order: settings first,
 * then the preparation popup together with the side overview. An open daily lottery swallows the
 * input, and otherwise the quit confirmation is toggled. Both branches repeat the same chain; they
 * differ only in how the input is read and in when the confirmation gets a preselected control.
 */
using CodenamePanda;
using CodenamePanda.Api;
using CodenamePanda.Menu;
using UnityEngine;
using UnityEngine.EventSystems;

public class EscapeButtonHandler : MonoBehaviour
{
    public Settings settings;
    public PreparationPopup preparationPopup;
    public MenuQuit confirmQuit;
    public DailyLottery dailyLottery;
    public LevelSelectorGUI sidePanel;
    public SmoothMousePan smp;

    void Update()
    {
        if (InputVariant.GetInputVariant() == InputMethod.CONTROLLER)
        {
            if (Singleton<PadController>.Instance.isPressed(ControllerButtons.BUTB))
            {
                if (settings.gameObject.activeSelf)
                {
                    settings.Close(smp);
                }
                else if (preparationPopup.gameObject.activeSelf)
                {
                    preparationPopup.Close(smp);
                    sidePanel.CloseOverview();
                }
                else if (dailyLottery.gameObject.activeSelf)
                {
                    // The daily lottery can't be dismissed with back, so it must be closed through
                    // its own button.
                    return;
                }
                else
                {
                    if (confirmQuit.gameObject.activeSelf)
                    {
                        confirmQuit.Close(smp);
                    }
                    else
                    {
                        confirmQuit.gameObject.SetActive(true);
                        // The parent of the no button is selected, so controller focus starts on
                        // declining to quit.
                        EventSystem.current.SetSelectedGameObject(confirmQuit.no.transform.parent.gameObject);
                    }
                }
            }
        }
        else
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (settings.gameObject.activeSelf)
                {
                    settings.Close(smp);
                }
                else if (preparationPopup.gameObject.activeSelf)
                {
                    preparationPopup.Close(smp);
                    sidePanel.CloseOverview();
                }
                else if (dailyLottery.gameObject.activeSelf)
                {
                    return;
                }
                else
                {
                    if (confirmQuit.gameObject.activeSelf)
                    {
                        confirmQuit.Close(smp);
                    }
                    else
                    {
                        confirmQuit.gameObject.SetActive(true);
                        // Only non-touch input gets a preselected control when the confirmation
                        // opens.
                        if (InputVariant.GetInputVariant() != InputMethod.TOUCH)
                        {
                            EventSystem.current.SetSelectedGameObject(confirmQuit.no.transform.parent.gameObject);
                        }
                    }
                }
            }
        }
        
    }
}
