/*
 * Swaps this tk2dSprite to an ARB or EN sprite collection loaded from Resources when the language
 * changes, keeping the same sprite name.
 */
using UnityEngine;

public class TranslateSprite : MonoBehaviour {
	
	public string pathtocoll;
	
	public string collectionPath = "Collections/ARB/";
	public string translateTo = "gui_arb_data";
	public string collectionPathEN = "Collections/EN/";
	public string translateToEN = "gui_en_data";
	
	private tk2dSprite sprite;
	
	private string spriteName;

	private void Awake () {
		//listening to configuration
		TranslateConfig.OnChange += HandleTranslateConfigOnChange;
		// At start only ARB triggers a swap; under EN the sprite keeps the collection it already
		// uses.
		if(TranslateConfig.currentLanguage == "ARB") {
			//update on start
			HandleTranslateConfigOnChange(TranslateConfig.currentLanguage);
		}
	}
	
	private void HandleTranslateConfigOnChange (string language) {
		// Languages other than ARB and EN leave pathtocoll empty and change nothing.
		pathtocoll = string.Empty;
		if(language == "ARB") {
			pathtocoll = collectionPath + translateTo;
			doTranslate();
		}
		
		if(language == "EN") {
			pathtocoll = collectionPathEN + translateToEN;
			doTranslate();
		}
	}
	
	private void doTranslate() {
		sprite = gameObject.GetComponent<tk2dSprite>();
			// The name is read before the collection changes, because the new collection, e.g.
			// Collections/ARB/gui_arb_data, is searched by that name.
			spriteName = sprite.GetCurrentSpriteDef().name;

		// The renderer is hidden while the collection and id change and shown again after.
		gameObject.renderer.enabled = false;
		//swap collection
		sprite.collection = Resources.Load(pathtocoll, typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData; //tk2dSpriteCollection where is sprites
		//find spriteid_name
		//show it off
		sprite.spriteId = sprite.GetSpriteIdByName(spriteName);
		gameObject.renderer.enabled = true;
	}
		
	public void RemoveEvent () {
		TranslateConfig.OnChange -= HandleTranslateConfigOnChange;
	}
	
	public void Destroy() {
		Debug.Log("Destoyed: " + gameObject);
		RemoveEvent();
	}
	
	void OnDestroy() {
		Destroy();
	}
}
