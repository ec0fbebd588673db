/*
 * Sets the static currentPostfix from the exact screen size in Awake and strips such postfixes
 * from sprite names; other components append currentPostfix to sprite names, so it has to be set
 * before they look sprites up.
 */
using UnityEngine;

public class ResolutionHelper : MonoBehaviour {
	
	public enum enPostfix{
		iphone = 0,
		iphone2x,
		ipad,
		ipad2x
	}
	
	public static ResolutionHelper.enPostfix currentPostfix = enPostfix.iphone;
	
	private void Awake () {
		string resolution = Screen.width + "x" + Screen.height;
		Debug.Log(resolution);
		// Only exact width-x-height strings match: 1024x768 gives ipad, 2048x1536 ipad2x, and
		// every other size iphone2x; Awake never picks iphone.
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
	}

	/// <summary>
	/// Cuts at the last underscore, so button_up_ipad becomes button_up; with no underscore it logs
	/// an error and returns null.
	/// </summary>
	public static string ParseSpriteName(string spriteName){
		int lastIndex = spriteName.LastIndexOf("_");
		if(lastIndex != -1){
			return spriteName.Substring(0, lastIndex);
		}else{
			Debug.LogError("missing spritename postfix at: [" + spriteName + "]");
			return null;
		}
	}
}
