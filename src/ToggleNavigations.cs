/*
 * Switches a Selectable between two navigation setups on each call.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Selectable))]
public class ToggleNavigations : MonoBehaviour
{
    [Header("Navigation Closed")]
    public Navigation navigationClosed;
    [Header("Navigation Open")]
    public Navigation navigationOpen;

    private Selectable selectable;
    private bool open;

    void Start() { selectable = GetComponent<Selectable>(); }

    /// <summary>
    /// open starts false, so the first call applies navigationOpen; until then the Selectable keeps
    /// its own navigation.
    /// </summary>
    public void ToggleNavigation()
    {
        open = !open;
        selectable.navigation = open ? navigationOpen : navigationClosed;
    }
}
