/*
 * Detaches this object to the scene root, since transform.root has no parent, in Awake or Start
 * per initInAwake.
 */
using UnityEngine;

public class SetParent : MonoBehaviour {

    public bool initInAwake;
	
	// Use this for initialization
	public void Awake ()
	{
		if (initInAwake)
		{
		    Init();
		}
	}

    void Start()
    {
        if (initInAwake == false)
        {
            Init();
        }
    }

    void Init()
    {
        transform.parent = transform.root.parent;
    }
}
