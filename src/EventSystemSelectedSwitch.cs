/*
 * SwitchTo remembers the object that was selected before it, so Revert can restore it. If that
 * object was destroyed or is inactive, Revert falls back to the first selected object. Only one
 * level is kept, so a second SwitchTo overwrites the first.
 */
using CodenamePanda.Api;
using UnityEngine.EventSystems;
using UnityEngine;

public class EventSystemSelectedSwitch : Singleton<EventSystemSelectedSwitch>
{
    GameObject lastSwitchedFrom;

    public void SwitchTo(GameObject go)
    {
        lastSwitchedFrom = EventSystem.current.currentSelectedGameObject;
        EventSystem.current.SetSelectedGameObject(go);
    }

    public void Revert()
    {
        if (lastSwitchedFrom != null && lastSwitchedFrom.activeInHierarchy)
        {
            EventSystem.current.SetSelectedGameObject(lastSwitchedFrom);
        }
        else
        {
            EventSystem.current.SetSelectedGameObject(EventSystem.current.firstSelectedGameObject);
        }
    }
}
