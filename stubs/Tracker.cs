// Stand-in for the marker tracker's image target: the host reports what the camera sees and every
// registered handler hears the change.
using System.Collections.Generic;
using UnityEngine;

public interface ITrackableEventHandler {
	void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
}

public class TrackableBehaviour : MonoBehaviour {
	public enum Status { NOT_FOUND, DETECTED, TRACKED }

	List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();
	Status status = Status.NOT_FOUND;

	public void RegisterTrackableEventHandler(ITrackableEventHandler handler) {
		handlers.Add(handler);
	}

	/// <summary>
	/// The tracker's report of a new status, passed on to every registered handler.
	/// </summary>
	public void OnTrackerUpdate(Status newStatus) {
		Status previousStatus = status;
		status = newStatus;
		foreach(ITrackableEventHandler handler in handlers.ToArray()) handler.OnTrackableStateChanged(previousStatus, newStatus);
	}
}
