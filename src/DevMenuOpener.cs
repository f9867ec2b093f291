/*
 * The dev menu is hidden at start and shown on the fifth Click. The count keeps rising, so later
 * clicks do nothing.
 */
using UnityEngine;

public class DevMenuOpener : MonoBehaviour
{
    public GameObject devMenu;

    int count = 0; 
    void Start()
    {
        devMenu.SetActive(false);
    }

    public void Click()
    {
        count++;
        if (count == 5)
        {
            devMenu.SetActive(true);
        }

    }
}
