/*
 * Draws the zone as a colored gizmo box and tells the game rule the car is outside when ParkCube
 * enters its trigger.
 */
using UnityEngine;

public class DeadZone : MonoBehaviour {
    public Color color;
    void OnDrawGizmos()
    {
        Gizmos.color = color;
        Gizmos.DrawCube(transform.position, transform.localScale);
    }
    void OnTriggerEnter(Collider other) {
        if (other.gameObject.name == "ParkCube")
        {
            CarParkGameRule.instanse.OutSide();
        }
    }
}
