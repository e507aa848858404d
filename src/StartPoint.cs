using UnityEngine;

public class StartPoint : MonoBehaviour
{
    private void Awake()
    {
        // Posts in Awake so listeners can hear it before any Start runs.
        NotificationCenter.DefaultCenter.PostNotification(this, "SetStartPoint");
    }

    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
