/*
 * Switches every tk2dSprite on this object and its children to the variant for the screen size:
 * each sprite's current name loses its last underscore suffix and gets the postfix chosen here, so
 * icon_iphone becomes icon_iphone2x at 960x640. The postfix is computed in Awake with the same
 * table as ResolutionHelper rather than read from it.
 */
using UnityEngine;

public class tk2dSpriteResize : MonoBehaviour {
	
	public enum enPostfix{
		iphone = 0,
		iphone2x,
		ipad,
		ipad2x
	}
	
	public enPostfix currentPostfix;
	public tk2dSprite[] controlledSprites;
	private void Awake() {
		string resolution = Screen.width + "x" + Screen.height;
		switch(resolution){
			case "480x320":
				currentPostfix = enPostfix.iphone2x;
			break;
			case "320x480": 
				currentPostfix = enPostfix.iphone2x;
			break;
			case "960x640": 
				currentPostfix = enPostfix.iphone2x;
			break;
			case "640x960": 
				currentPostfix = enPostfix.iphone2x;
			break;
			case "1024x768": 
				currentPostfix = enPostfix.ipad;
			break;
			case "768x1024": 
				currentPostfix = enPostfix.ipad;
			break;
			case "2048x1536": 
				currentPostfix = enPostfix.ipad2x;
			break;
			case "1536x2048": 
				currentPostfix = enPostfix.ipad2x;
			break;
			default: 
				currentPostfix = enPostfix.iphone2x;
			break;
		}
		// GetComponentsInChildren includes this object's own sprite, and the result replaces any
		// array set in the inspector.
		controlledSprites = gameObject.GetComponentsInChildren<tk2dSprite>();
		Debug.Log("Sprites total: " + controlledSprites.Length + " set to: " + currentPostfix);
		SwapSprites();
	}
	
	private void SwapSprites () {
		foreach(tk2dSprite sprite in controlledSprites) {
				string spriteName 
					= ResolutionHelper.ParseSpriteName(sprite.GetCurrentSpriteDef().name);
				sprite.spriteId = sprite.GetSpriteIdByName(spriteName + "_" + currentPostfix);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
