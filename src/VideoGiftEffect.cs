/*
 * Shows the video reward once when the scene starts. If GameWorldLevel.showVideoPrize is set, it
 * clears the flag and spawns the diamond or gold prefab chosen by videoPrizeCurrency. The prefab
 * is labelled with the amount and removed after 8 seconds.
 */
using UnityEngine;
using CodenamePanda.Api;
using Assets.CodenamePanda.Scripts.API;
using Currency = Assets.CodenamePanda.Scripts.API.Currency;
using UnityEngine.UI;

public class VideoGiftEffect : MonoBehaviour {

    public Camera cam;
    public GameObject diamondsPrefab;
    public GameObject goldPrefab;

	// Use this for initialization
	void Start () {
	    if (GameWorldLevel.showVideoPrize)
	    {
	        GameWorldLevel.showVideoPrize = false;
	        if (GameWorldLevel.videoPrizeCurrency == Currency.Diamond)
	        {
	            var gift = Instantiate(diamondsPrefab);
	            // Placed 8 units along world z from the camera, not along its view. The canvas
	            // gets this camera and a label such as +50 for a prize of 50.
	            gift.transform.position = cam.transform.position + new Vector3(0, 0, 8);
	            gift.GetComponentInChildren<Canvas>().worldCamera = cam;
	            gift.GetComponentInChildren<Text>().text = "+" + GameWorldLevel.videoPrize;
    	        Destroy(gift, 8);
	        }
			if (GameWorldLevel.videoPrizeCurrency == Currency.Gold)
	        {
	            var gift = Instantiate(goldPrefab);
	            gift.transform.position = cam.transform.position + new Vector3(0, 0, 8);
	            gift.GetComponentInChildren<Canvas>().worldCamera = cam;
	            gift.GetComponentInChildren<Text>().text = "+" + GameWorldLevel.videoPrize;
	            Destroy(gift, 8);
	        }
	    }
	}
}
