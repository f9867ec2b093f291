using UnityEngine;

public class Keep : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Carries this object across scene loads.
		DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update () {

	}
}
