using UnityEngine;

/// <summary>
/// example how to acchieve custom button + states on tk2d ase on getbutton on tk2d, message must not contain any parameter
/// 
/// simply attach this script on gameobject containing tk2d button
/// </summary>
public class UIToggleButton : MonoBehaviour {
	public bool enabled = false;
	public GameObject targetObject;
	public string messageName;
	
	public string buttonDownSpriteON = "button_down";
	public string buttonUpSpriteON = "button_up";
	public string buttonPressedSpriteON = "button_up";
	
	public string buttonDownSpriteOFF = "button_down";
	public string buttonUpSpriteOFF = "button_up";
	public string buttonPressedSpriteOFF = "button_up";
	
	private tk2dButton cButton;

	// Use this for initialization
	void Start () {
		cButton = gameObject.GetComponent<tk2dButton>();
		
		//setup tk2d button
		cButton.targetObject = gameObject; //it could be reference to another gameObject, we just need call its function
		// tk2dButton calls GuiToggleCtrl on this object by message with no argument, so the method
		// name must stay the same.
		cButton.messageName = "GuiToggleCtrl"; //function gameObject has getbutton pressed declared as (public void getButtonPressed());
		
		//start state OFF
		UpdateButton();
	}
	
	/// <summary>
	/// Guis the toggle ctrl.
	/// </summary>
	private void GuiToggleCtrl () {
		Debug.Log("toggle");
		// State flips before the message is sent, so the target receives the new value.
		if(enabled) {
			enabled = false;
			UpdateButton();
			Debug.Log("Vypnuto");
		}else{
			enabled = true;
			UpdateButton();
			Debug.Log("Zapnuto");
		}
		
		// The target method must accept one bool argument.
		if(targetObject) targetObject.SendMessage(messageName, enabled);
	}

	/// <summary>
	/// Updates the button, swap sprites in tk2d inspector object esecially (1-2 call has no effect on set state, will wait until spriteid resolves)
	/// </summary>
	private void UpdateButton() {
		if(enabled){
			cButton.buttonUpSprite = buttonUpSpriteON;
			cButton.buttonDownSprite = buttonDownSpriteON;
			cButton.buttonPressedSprite = buttonPressedSpriteON;
		}else{
			cButton.buttonUpSprite = buttonUpSpriteOFF;
			cButton.buttonDownSprite = buttonDownSpriteOFF;
			cButton.buttonPressedSprite = buttonPressedSpriteOFF;
		}
		// Sprite names are changed first and then resolved to ids in one step.
		cButton.UpdateSpriteIds();
	}
}
