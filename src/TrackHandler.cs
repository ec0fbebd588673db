using UnityEngine;

/// <summary>
/// Holds one instance of the track prefab and replaces it with a new one when the car resets.
/// </summary>
public class TrackHandler : MonoBehaviour {
	/// <summary>
	/// The track prefab is referenced in order to create instance of track that we can reset.
	/// </summary>
	public GameObject trackPrefab; //track in gui
	
	/// <summary>
	/// The parent object is for track to have parent, in this TrackHolder is in display.
	/// </summary>
	public GameObject parentObject;
	
	/// <summary>
	/// The current track.
	/// </summary>
	private GameObject currentTrack;

	/// <summary>
	/// Whether the current track exists.
	/// </summary>
	private bool trackCreated = false;
	
	public bool createOnStart  = true;
	
	private void Awake() {
		CarControlRear.OnReset += HandleCarControlOnReset; 
	}
	
	private void HandleCarControlOnReset () 
	{
		// Rebuilds only while a track exists, so a reset before creation or after removal does
		// nothing.
		if(trackCreated) {
			HandleTrack(false);
			HandleTrack(true);
		}
	}
	// Use this for initialization
	private void Start () 
	{
		if(createOnStart) {
			HandleTrack(true);
		}
	}
	/// <summary>
	/// Creates the track or kills it.
	/// </summary>
	/// <param name="enable">
	/// If set to <c>true</c> enable.
	/// </param>
	private void HandleTrack (bool enable)  
	{
		if(enable) {
			trackCreated = enable;
			// Placed at the world origin before parenting, so its final place depends on the
			// parent's transform.
			currentTrack = Instantiate(trackPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			currentTrack.transform.parent = parentObject.transform; //set the holder
		}else{
			trackCreated = false;
			//get rid of itt
			if(currentTrack) Destroy(currentTrack);
		}
	}
	/// <summary>
	/// Called from OnDestroy, so a destroyed handler no longer answers resets.
	/// </summary>
	private void Destroy() 
	{
		CarControlRear.OnReset -= HandleCarControlOnReset;
	}
	
	private void OnDestroy() 
	{
		Destroy();
	}
}
