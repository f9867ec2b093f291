/*
 * Hands UI selection on from this object to the first active entry in possibleObjects; if none is
 * active, selection stays here.
 */
using UnityEngine.EventSystems;
using UnityEngine;

public class ForwardSelection : MonoBehaviour, ISelectHandler {
    
    public GameObject[] possibleObjects;
    
    public void OnSelect(BaseEventData eventData)
    {
        for (int i = 0; i < possibleObjects.Length; i++)
        {
            if (possibleObjects[i].activeInHierarchy)
            {
                StartCoroutine(SetSelected(possibleObjects[i]));
                return;
            }
        }
    }

    private System.Collections.IEnumerator SetSelected(GameObject gameObject)
    {
        // Waits to the end of the frame, since the EventSystem refuses a new selection while one
        // is still in progress.
        yield return new WaitForEndOfFrame();
        EventSystem.current.SetSelectedGameObject(gameObject);
    }
}
