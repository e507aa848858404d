using UnityEngine;

/// <summary>
/// A waiting passenger at a bus stop: walks through the given points into the bus, then hides.
/// </summary>
public class DancePeople : MonoBehaviour
{
    const float walkSpeed = 2f;
    Transform[] path;
    int index;

    public void WalkToTarget(Transform[] path)
    {
        this.path = path;
        index = 0;
    }

    void Update()
    {
        if (path == null)
            return;
        if (index >= path.Length)
        {
            gameObject.SetActive(false);
            return;
        }
        Vector3 target = path[index].position;
        Vector3 heading = target - transform.position;
        heading.y = 0;
        if (heading != Vector3.zero)
            transform.rotation = Quaternion.LookRotation(heading);
        transform.position = Vector3.MoveTowards(transform.position, target, walkSpeed * Time.deltaTime);
        if (transform.position == target)
            index++;
    }
}
