/*
 * Destroys its own GameObject in Awake unless the android flag is set in the Inspector.
 */
using CodenamePanda.Api;
using UnityEngine;

public class PlatformDependent : MonoBehaviour
{

    public bool android = false;
    public bool iOS = false;
    public bool windows = false;
    public bool webplayer = false;

    void Awake()
    {
        if (!android)
        {
            Destroy(gameObject);
        }
    }
}
