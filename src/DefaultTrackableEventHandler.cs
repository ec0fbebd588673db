using UnityEngine;

/// <summary>
/// Sits on the image target and tells listeners whether the tracker sees the marker.
/// </summary>
public class DefaultTrackableEventHandler : MonoBehaviour, ITrackableEventHandler {
	
	public delegate void TrackChangeHandler(bool trackableStatus);
	public static event TrackChangeHandler OnTrackChange;
	
	private TrackableBehaviour mTrackableBehaviour;
	
	// Use this for initialization
	void Start () {
		mTrackableBehaviour = GetComponent<TrackableBehaviour>();
		if(mTrackableBehaviour)
			mTrackableBehaviour.RegisterTrackableEventHandler(this);
	}
	
	/// <summary>
	/// A detected or tracked marker raises true, any other status false.
	/// </summary>
	public void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus) {
		bool found = newStatus == TrackableBehaviour.Status.DETECTED || newStatus == TrackableBehaviour.Status.TRACKED;
		if(OnTrackChange != null)
			OnTrackChange(found);
	}
}
