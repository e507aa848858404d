/*
 * Hands out passenger animators at random and by default removes each one handed out, so none is
 * picked twice.
 */
using UnityEngine;
using System.Collections.Generic;

public class PassagerLoader : MonoBehaviour {

    public List<MotorPassagerAnimator> passagers;

    public bool removeWhitUsePassager = true;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public MotorPassagerAnimator RandomPassager()
    {
        MotorPassagerAnimator returnPassager = null;

        if (passagers.Count > 0)
        {
            // The % count keeps the index inside the list. Example: 4 passengers give 0..399
            // reduced to 0..3.
            int index = (Random.Range(0, passagers.Count * 100) % passagers.Count);
            returnPassager = passagers[index];

            if (removeWhitUsePassager)
            {
                passagers.RemoveAt(index);
            }

        }
        // Returns null once the list is empty.
        return returnPassager;
    }
}
