/*
 * Keeps the chosen language in a static field and in PlayerPrefs, and notifies listeners through
 * the static OnChange event.
 */
using UnityEngine;

public class TranslateConfig : MonoBehaviour {
	private void Awake () {
		Debug.LogWarning("OC: " + OnChange);
		string lang = PlayerPrefs.GetString("language");
		// An empty stored string means nothing was saved, so EN is written and used.
		if(lang == string.Empty ) {
			Debug.Log("Lang not saved, set default");
			PlayerPrefs.SetString("language", "EN");
			currentLanguage = "EN";
		}else{
			Debug.Log("saved language:" + lang);
			currentLanguage = lang;
		}
		
	}
	
	public static event TranslateConfigHandler OnChange;
	public delegate void TranslateConfigHandler(string language);
	
	public static string currentLanguage = "EN";
	
	public void ChangeLanguage(string languagePrefix) {
		
		// Calls with the current language neither save nor raise OnChange.
		if(languagePrefix != currentLanguage) {
			currentLanguage = languagePrefix;
			PlayerPrefs.SetString("language", currentLanguage);
			if(OnChange  != null ) OnChange(currentLanguage);
		}
		Debug.Log("Language changed to: " + languagePrefix);
	}
}
