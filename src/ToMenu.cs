/*
 * Gives its first child button the event system's focus on start; End asks the pop-up view to go
 * back to the menu.
 */
using UnityEngine;
using SmartLocalization;
using UnityEngine.UI;
using CodenamePanda.Api;
using Jalvivio.Security;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class ToMenu : MonoBehaviour
{
    void Start() 
    {
        EventSystem.current.SetSelectedGameObject(GetComponentInChildren<Button>().gameObject);
    }

    public void End()
    {
        FindObjectOfType<CodenamePanda.UI.UiPopUpView>().TransitionToMenu();
    }
}
