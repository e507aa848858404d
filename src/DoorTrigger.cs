/*
 * Opens a door when a car enters this trigger close to the active final point, and closes it when
 * the car leaves. OnTriggerEnter asks TriggerCondition, which checks the collider's root layer,
 * that the collider is solid and that the root name contains "car", then requires
 * CarParkGameRule's final point to be active and within finalPointMaxDistance. ToggleDoorState
 * plays either the tween arrays or a named tween and records the result in inOpenFlag, which gates
 * both enter and exit.
 */
using UnityEngine;

public class DoorTrigger : MonoBehaviour {

	public string targetLayerName;
	public float maxSpeed = 2f;
	public string openDoorName;
	public string closeDoorName;
	public UITween[] showTweens;
	public UITween[] hideTweens;
	public float finalPointMaxDistance = 36f;
	public bool inOpenFlag;
	public float currentFinalPointDistance;

	void Start() {
		
	}

	void Update() {

	}

	void OnTriggerEnter(Collider other) {
		if (!inOpenFlag) {
			if (TriggerCondition (other)) {
				ToggleDoorState (true);

				RMCRealisticMotorcycleController realisticController = CarParkGameRule.instanse.userCar;
				if (other.transform.root == realisticController.transform) {

					// Speed is capped only when the car's forward points against this trigger's up
					// axis (angle over 90 degrees); a car travelling the other way keeps its
					// speed.
					if (Vector3.Angle (realisticController.transform.forward, transform.up) > 90) {
						
						if (realisticController.GetRigid.velocity.magnitude > maxSpeed) {
							// Direction is kept and only the length is cut; with maxSpeed 2, a
							// velocity of (6,0,8), magnitude 10, becomes (1.2,0,1.6).
							realisticController.GetRigid.velocity = realisticController.GetRigid.velocity.normalized * maxSpeed;
						}
					}

				}
			}
		}

	}

	public bool TriggerCondition (Collider other)
	{
		if (other.transform.root.gameObject.layer == LayerMask.NameToLayer (targetLayerName) && !other.isTrigger && other.transform.root.name.Contains ("car")) {

			if (CarParkGameRule.instanse.finalPoint == null || !CarParkGameRule.instanse.finalPoint.activeSelf) {
				return false;
			}
			Vector3 v = transform.position - CarParkGameRule.instanse.finalPoint.transform.position;
			// Height is dropped, so only the horizontal distance to the final point is compared
			// with finalPointMaxDistance.
			v.y = 0;
			currentFinalPointDistance = v.magnitude;
			if (currentFinalPointDistance < finalPointMaxDistance) {
				return true;
			}

			return false;
		} else {
			return false;
		}
	}

	void OnTriggerExit(Collider other) {
		// Only the car is checked on the way out, so the door closes wherever the final point is now.
		if (inOpenFlag && other.transform.root.gameObject.layer == LayerMask.NameToLayer (targetLayerName) && !other.isTrigger && other.transform.root.name.Contains ("car")) {
			ToggleDoorState (false);
		}

	}

	public void ToggleDoorState (bool targetState)
	{
		if (targetState) {
			if (showTweens.Length > 0) {
				for (int i = 0; i < showTweens.Length; i++) {
					showTweens [i].Show ();
				}
				// inOpenFlag changes only when something was played; with no tweens and no name
				// the flag keeps its old value and the next enter or exit is judged against it.
				inOpenFlag = targetState;
			} else if (!string.IsNullOrEmpty (openDoorName)) {
				UITween.ShowTween (openDoorName);
				inOpenFlag = targetState;
			}

		} else {
			if (hideTweens.Length > 0) {
				for (int i = 0; i < hideTweens.Length; i++) {
					hideTweens [i].Hide ();
				}
				inOpenFlag = targetState;
			} else if (!string.IsNullOrEmpty (closeDoorName)) {
				UITween.HideTween (closeDoorName);
				inOpenFlag = targetState;
			}
		}
	}
}
