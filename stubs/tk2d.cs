// Stand-in for the 2D Toolkit (tk2d) sprites, text, camera anchors and buttons that the scripts
// use: names and ids only, nothing is drawn.
using System;
using UnityEngine;

[Serializable]
public class tk2dSpriteDefinition {
	public string name;
}

public class tk2dSpriteCollectionData : UnityEngine.Object {
	public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];
}

[RequireComponent(typeof(Renderer))]
public class tk2dSprite : MonoBehaviour {
	public tk2dSpriteCollectionData collection;
	public int spriteId;
	public Color color = Color.white;

	/// <summary>
	/// The id of the sprite of that name in this sprite's collection, -1 when it has none.
	/// </summary>
	public int GetSpriteIdByName(string name) {
		int id = Array.FindIndex(collection.spriteDefinitions, d => d.name == name);
		if(id < 0) Debug.LogError("Sprite " + name + " not found in " + collection);
		return id;
	}

	public tk2dSpriteDefinition GetCurrentSpriteDef() {
		return spriteId >= 0 && spriteId < collection.spriteDefinitions.Length ? collection.spriteDefinitions[spriteId] : null;
	}
}

public class tk2dAnimatedSprite : tk2dSprite {
	public int clipId;
	bool playing;

	public int currentFrame { get; private set; }

	public void Play() {
		playing = true;
		currentFrame = 0;
	}

	public void Pause() { playing = false; }
	public void Resume() { playing = true; }
	public void SetFrame(int frame) { currentFrame = frame; }
	public bool isPlaying() { return playing; }
}

public class tk2dTextMesh : MonoBehaviour {
	public string text = "";

	/// <summary>
	/// The text as last committed, which is what shows.
	/// </summary>
	public string shownText { get; private set; }

	public void Commit() { shownText = text; }
}

public class tk2dCameraAnchor : MonoBehaviour {
	public Vector2 offset, offsetIphone, offsetIphone2x, offsetIpad, offsetIpad2x;

	/// <summary>
	/// Places the object at the offset for this screen's device.
	/// </summary>
	public void UpdateTransform() {
		Vector2 deviceOffset = offset;
		switch(Math.Max(Screen.width, Screen.height)) {
			case 480: deviceOffset = offsetIphone; break;
			case 960: deviceOffset = offsetIphone2x; break;
			case 1024: deviceOffset = offsetIpad; break;
			case 2048: deviceOffset = offsetIpad2x; break;
		}
		transform.localPosition = new Vector3(deviceOffset.x, deviceOffset.y, transform.localPosition.z);
	}
}

/// <summary>
/// A touch that ends over the button's collider sends messageName to targetObject.
/// </summary>
public class tk2dButton : MonoBehaviour {
	public Camera viewCamera;
	public GameObject targetObject;
	public string messageName = "";
	public string buttonUpSprite = "button_up";
	public string buttonDownSprite = "button_down";
	public string buttonPressedSprite = "button_up";

	tk2dSprite sprite;
	int buttonUpSpriteId = -1, buttonDownSpriteId = -1, buttonPressedSpriteId = -1;

	void Start() {
		UpdateSpriteIds();
	}

	public void UpdateSpriteIds() {
		sprite = GetComponent<tk2dSprite>();
		if(!sprite) return;
		buttonUpSpriteId = sprite.GetSpriteIdByName(buttonUpSprite);
		buttonDownSpriteId = sprite.GetSpriteIdByName(buttonDownSprite);
		buttonPressedSpriteId = sprite.GetSpriteIdByName(buttonPressedSprite);
		sprite.spriteId = buttonUpSpriteId;
	}

	void Update() {
		foreach(Touch touch in Input.touches) {
			RaycastHit hit;
			if(!Physics.Raycast(viewCamera.ScreenPointToRay(touch.position), out hit, 1000) || hit.collider.gameObject != gameObject) continue;
			bool released = touch.phase == TouchPhase.Ended;
			if(sprite) sprite.spriteId = released ? buttonPressedSpriteId : buttonDownSpriteId;
			if(released && targetObject) targetObject.SendMessage(messageName);
		}
	}
}
