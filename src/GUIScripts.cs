/*
 * Runs the welcome screen's menus. Its private handlers switch panels by moving named scene
 * objects along local z and tinting the BG sprite. They toggle the language menu through a camera
 * anchor's offsets and leave for other scenes through the empty loader scenes. While aboutEnabled
 * is set, OnGUI draws the TextAsset's text in a centred scroll box whose size and position Start
 * computes from the screen.
 */
using UnityEngine;

public class GUIScripts : MonoBehaviour {
	public TextAsset asset;
	public GameObject TranslateHelperObj;
	public TranslateConfig translateConfig;
	public GUIStyle style;
	
	public bool aboutEnabled = false;
    /// <summary>
    /// Tracks the language menu's state; OpenCloseLanguage flips it on each call.
    /// </summary>
    public bool langMenuOpened = false;
	
	public Vector2 scrollPosition = Vector2.zero;
	public Vector2 scrollboxSize = new Vector2(300, 300);
	public Vector2 scrollboxPosition = Vector2.zero;
	
	void Awake () {
		// If no helper object is assigned, translateConfig keeps whatever value the inspector set.
		if(TranslateHelperObj)
			translateConfig = TranslateHelperObj.GetComponent<TranslateConfig>();
	}
	
	private void GoToMainMenu(){
		Debug.Log("goBack to main menu");
		Application.LoadLevel("EmptyLoadWelcome");
	}
	
	private void GoToAgumentedReality(){
		Debug.Log("Goto AR");
		// A value of 1 makes HideLanguageSettings destroy its object on Awake in the next scene.
		PlayerPrefs.SetInt("hideLangCtrl", 1);
		Application.LoadLevel("EmptyLoadAR");
	}
	
	private void GoToGetMarker(){
		Debug.Log("Goto get marker");
		
		DarkBackground(true);
		disableWelcomeButtons(true);
		// GameObject.Find returns only active objects, so each named object must exist and be
		// active, or the next line throws.
		GameObject anchor = GameObject.Find("GetMarkerScreenAnchor");
		anchor.transform.localPosition = new Vector3(anchor.transform.localPosition.x, 
			anchor.transform.localPosition.y, 5);
		anchor = GameObject.Find("CrossAnchor");
		anchor.transform.localPosition = new Vector3(anchor.transform.localPosition.x, 
			anchor.transform.localPosition.y, 3);
		
		anchor = GameObject.Find("DownloadBtnAnchor");
		anchor.transform.localPosition = new Vector3(anchor.transform.localPosition.x, 
			anchor.transform.localPosition.y, 3);
		
	}
	
	private void CallDownloadRequest(){
		Debug.Log("Download marker (send request)");
		
		GameObject anchor = GameObject.Find("MarkerAnchor");
		anchor.transform.localPosition = new Vector3(anchor.transform.localPosition.x, 
			anchor.transform.localPosition.y, -9);
	}
	
	private void GoToAbout(){
		Debug.Log("Goto get marker");
		
		DarkBackground(true);
		disableWelcomeButtons(true);
		
		GameObject anchor = GameObject.Find("AboutAnchor");
		anchor.transform.localPosition = new Vector3(anchor.transform.localPosition.x, 
			anchor.transform.localPosition.y, 5);
		
		anchor = GameObject.Find("CrossAnchor");
		anchor.transform.localPosition = new Vector3(anchor.transform.localPosition.x, 
			anchor.transform.localPosition.y, 3);
		
		// Turning this on makes OnGUI start drawing the about text.
		aboutEnabled = true;
	}
	
	private void GoBackToWelcome(){
		
		// Every overlay anchor goes to z -130 and the welcome buttons go back to z -1, undoing the
		// depth changes made by GoToGetMarker, GoToAbout and CallDownloadRequest.
		DarkBackground(false);
		GameObject anchor = GameObject.Find("MarkerAnchor");
		anchor.transform.localPosition = new Vector3(anchor.transform.localPosition.x,
			anchor.transform.localPosition.y,-130);
		
		anchor = GameObject.Find("AboutAnchor");
		anchor.transform.localPosition = new Vector3(anchor.transform.localPosition.x, 
			anchor.transform.localPosition.y, -130);
		
		anchor = GameObject.Find("GetMarkerScreenAnchor");
		anchor.transform.localPosition = new Vector3(anchor.transform.localPosition.x, 
			anchor.transform.localPosition.y, -130);
		
		anchor = GameObject.Find("CrossAnchor");
		anchor.transform.localPosition = new Vector3(anchor.transform.localPosition.x, 
			anchor.transform.localPosition.y, -130);
		
		anchor = GameObject.Find("DownloadBtnAnchor");
		anchor.transform.localPosition = new Vector3(anchor.transform.localPosition.x, 
			anchor.transform.localPosition.y, -130);
		
		aboutEnabled = false;
		
		disableWelcomeButtons(false);
	}
	
	/// <summary>
	/// True moves GOButton, GetTarget and BackButtonSprite to z -30; false returns them to z -1.
	/// </summary>
	private void disableWelcomeButtons(bool status){
		GameObject anchor = GameObject.Find("GOButton");
		if(status){
			anchor.transform.localPosition = new Vector3(anchor.transform.localPosition.x,
				anchor.transform.localPosition.y,-30);
		} else {
			anchor.transform.localPosition = new Vector3(anchor.transform.localPosition.x,
				anchor.transform.localPosition.y,-1);
		}
		
		anchor = GameObject.Find("GetTarget");
		if(status){
			anchor.transform.localPosition = new Vector3(anchor.transform.localPosition.x,
				anchor.transform.localPosition.y,-30);
		} else {
			anchor.transform.localPosition = new Vector3(anchor.transform.localPosition.x,
				anchor.transform.localPosition.y,-1);
		}

		anchor = GameObject.Find("BackButtonSprite");
		if(status){
			anchor.transform.localPosition = new Vector3(anchor.transform.localPosition.x,
				anchor.transform.localPosition.y,-30);
		} else {
			anchor.transform.localPosition = new Vector3(anchor.transform.localPosition.x,
				anchor.transform.localPosition.y,-1);
		}
	}
	
	private void DarkBackground(bool isDark){
		GameObject anchor = GameObject.Find("BG");
		tk2dSprite sprite = anchor.GetComponent<tk2dSprite>();
		// Without a tk2dSprite on BG the tint is skipped, but a missing BG object makes the line
		// above throw.
		if(sprite){
			if(isDark){
				sprite.color = new Color(0.1f, 0.1f, 0.1f, 1);
			} else {
				sprite.color = Color.white;
			}
		}
	}
	
	
	// Translation switchers
	
	
	
	private void LanguageToArabic(){
		// The toggle runs first, so choosing a language from the open menu also closes it.
		OpenCloseLanguage();
		if (translateConfig)
			translateConfig.ChangeLanguage("ARB");
		
	}
	
	private void LanguageToEnglish(){
		OpenCloseLanguage();
		if (translateConfig)
			translateConfig.ChangeLanguage("EN");
	}
	
	private void OpenCloseLanguage(){
		Debug.Log("BTN: Open Close language");
		GameObject anchor = GameObject.Find("LanguageAnchor");
		tk2dCameraAnchor swipeAnchor = anchor.GetComponent<tk2dCameraAnchor>();
		
		int y = 0;
		int openY = -64;
		
		if(langMenuOpened){
			langMenuOpened = false;
			y = 0;	
		} else {
			langMenuOpened = true;
			y = openY;
		}
		// Only y changes and the current x is kept: y is 0 when closing and -64 when opening.
		Vector2 parentOffset = new Vector2(swipeAnchor.offset.x, y);
		
		// All four per-device offsets get the same value, and UpdateTransform then applies it.
		swipeAnchor.offsetIpad2x = parentOffset;
		swipeAnchor.offsetIphone = parentOffset;
		swipeAnchor.offsetIpad = parentOffset;
		swipeAnchor.offsetIphone2x = parentOffset;
		
		swipeAnchor.UpdateTransform();
	}
	
	void Start(){
		// On a 1024 by 768 screen this gives 716 by 614, and the lines below centre the box at
		// 154, 77.
		scrollboxSize = new Vector2((int)(Screen.width * 0.7), (int)(Screen.height * 0.8));
		
		float X = Screen.width / 2 - scrollboxSize.x / 2;
		float Y = Screen.height / 2 - scrollboxSize.y / 2;
		
		scrollboxPosition = new Vector2(X, Y);
		
	}
	
	void OnGUI(){
		if(aboutEnabled){
			// Replaces the scroll view style on the current skin itself, not just for this one
			// view.
			GUI.skin.scrollView = style;
			GUI.BeginGroup(new Rect(scrollboxPosition.x, scrollboxPosition.y, 
				scrollboxSize.x, scrollboxSize.y));
			// The group and area must be closed in reverse order of opening, which the End calls
			// below do.
			GUILayout.BeginArea(new Rect(0, 0, scrollboxSize.x, scrollboxSize.y));
			scrollPosition = GUILayout.BeginScrollView(scrollPosition, 
				GUILayout.MaxHeight(scrollboxSize.y), GUILayout.ExpandHeight(false));		
			GUILayout.Label(getCustomText(), style, GUILayout.ExpandHeight(true));
			GUILayout.EndScrollView();
			GUILayout.EndArea();
			GUI.EndGroup();
		}
	}
	
	private string getCustomText(){
		// Throws if no TextAsset is assigned.
		return asset.text;
	}
}
