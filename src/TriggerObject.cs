/*
 * Abstract base whose subclasses define their reaction in OnTriggered.
 */
using UnityEngine;

public abstract class TriggerObject : MonoBehaviour {
	public abstract void OnTriggered();
}
