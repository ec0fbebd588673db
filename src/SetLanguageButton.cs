/*
 * Shows one of two sprites depending on whether TranslateConfig's current language equals
 * activateOnLanguage, and switches again whenever the language changes.
 */
using UnityEngine;

public class SetLanguageButton : MonoBehaviour {
	
	public string activateOnLanguage;
	public string activatedSpriteName;
	public string deActivatedSpriteName;

	private tk2dSprite spriteReference;
	// Use this for initialization
	private void Start () {
		TranslateConfig.OnChange += HandleTranslateConfigOnChange;
		spriteReference = gameObject.GetComponent<tk2dSprite>();
		// Applies the current language at once, since OnChange fires only on later changes.
		HandleTranslateConfigOnChange(TranslateConfig.currentLanguage);
	}
	

	
	private void HandleTranslateConfigOnChange (string language) {
		if(language == activateOnLanguage) {
			Debug.Log("activated: " + activatedSpriteName + "_" + ResolutionHelper.currentPostfix);
			// Both sprite names get an underscore and the resolution postfix appended, e.g. a name
			// ending _ipad on ipad-sized screens.
			spriteReference.spriteId = spriteReference.GetSpriteIdByName(activatedSpriteName + "_" + ResolutionHelper.currentPostfix);
		}else{
			Debug.Log("deactivated: " + deActivatedSpriteName + "_" + ResolutionHelper.currentPostfix);
			spriteReference.spriteId = spriteReference.GetSpriteIdByName(deActivatedSpriteName + "_" + ResolutionHelper.currentPostfix);
		}
	}
	
	/// <summary>
	/// Called from OnDestroy, so a destroyed button stops listening to the static event.
	/// </summary>
	void Destroy() {
		TranslateConfig.OnChange -= HandleTranslateConfigOnChange;
	}
	
	void OnDestroy() {
		Destroy();
	}
}
