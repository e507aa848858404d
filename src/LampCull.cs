/*
 * Keeps the projector on only while this object's renderer is seen by a camera; it is off at
 * start.
 */
using UnityEngine;

public class LampCull : MonoBehaviour
{
    public Projector light;
    // Use this for initialization
    void Start()
    {
        light.enabled = false;
    }
    void OnBecameInvisible()
    {
        light.enabled = false;
    }
    void OnBecameVisible()
    {
        light.enabled = true;
    }
}
