/*
 * Marks a scene object as a mission point and routes both gizmo callbacks to one DrawGizmos with a
 * selected flag.
 */
using UnityEngine;

public class MotorMissionPoint : MonoBehaviour {

	void OnDrawGizmos ()
	{
		DrawGizmos (false);
	}

	void OnDrawGizmosSelected ()
	{
		DrawGizmos (true);
	}

	void DrawGizmos (bool selected)
	{
		
	}
}
