/*
 * After two seconds, sets the first-loading request and opens the loading scene, which then loads
 * the level selector with the menu on top.
 */
using System.Collections;
using UnityEngine;

namespace CodenamePanda.Loading
{
    public class LogoRoot : MonoBehaviour
    {
        void Start()
        {
            StartCoroutine(Wait(2));
        }
    
        IEnumerator Wait(int waitTime)
        {
            yield return new WaitForSeconds(waitTime);
            
            // scenesToLoad is set before the load so that LoadingRoot reads FIRST_LOADING.
            LoaderData.scenesToLoad = LoaderData.Scenes.FIRST_LOADING;
            Application.LoadLevel("LoadingScene");
        }
    }
}
