/*
 * While the EventSystem has this object selected, the sibling Button's onClick is invoked on every
 * frame, so selecting the object acts as a repeated press.
 */
using CodenamePanda.Api;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ClickOnFocus : MonoBehaviour
{
    private Button button;

    void Start()
    {
        button = GetComponent<Button>();
    }

    void Update()
    {
        if (EventSystem.current.currentSelectedGameObject == gameObject)
        {
            button.onClick.Invoke();
        }
    }
}
