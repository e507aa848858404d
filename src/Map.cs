using UnityEngine;

/// <summary>
/// A road tile of RoadMapCreator's 130-unit grid. Unrotated, the road comes in from the south side
/// (heading north, +z) and leaves towards outMapVec; it can also be driven the other way round.
/// </summary>
public class Map : MonoBehaviour
{
    public bool easy;
    public bool medium;
    public bool hard;
    public Vector2 outMapVec = new Vector2(0, 1);

    /// <summary>
    /// Turns the tile so the road comes in heading dir, entering at random through either end, and
    /// sets outMapVec to the grid direction it leaves by.
    /// </summary>
    public void ChooseRotateRandom(Vector2 dir)
    {
        float angle = Heading(dir);
        Vector2 exit = outMapVec;
        if (Random.Range(0, 2) == 1)
        {
            angle += 180 - Heading(outMapVec);
            exit = new Vector2(0, -1);
        }
        transform.eulerAngles = new Vector3(0, angle, 0);
        Vector3 worldExit = Quaternion.Euler(0, angle, 0) * new Vector3(exit.x, 0, exit.y);
        outMapVec = new Vector2(Mathf.Round(worldExit.x), Mathf.Round(worldExit.z));
    }

    /// <summary>
    /// The y angle that turns north (0,1) to v, e.g. (1,0) gives 90.
    /// </summary>
    static float Heading(Vector2 v)
    {
        return Mathf.Atan2(v.x, v.y) * Mathf.Rad2Deg;
    }
}
