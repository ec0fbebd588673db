using UnityEngine;

public class HideLanguageSettings : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// GetInt returns 0 when the key was never set, so the object is kept.
		int hideLangCtrl = PlayerPrefs.GetInt("hideLangCtrl");
		if(hideLangCtrl == 1)
			Destroy(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
