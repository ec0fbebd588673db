using UnityEngine;

/// <summary>
/// Attached to objects but does nothing in Start.
/// </summary>
public class ZoomIn : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
}
