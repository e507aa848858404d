/*
 * Activates one control object from the array and deactivates all the others; the context menu
 * entries pick index 0, 1 or 2 for testing in the editor.
 */
using UnityEngine;

public class CarControlUI : MonoBehaviour {
    public GameObject[] contrls;

    // Use this for initialization
    void Start () {
		
	}
	
    /// <summary>
    /// 改变控制器
    /// </summary>
    /// <param name="id"></param>
    public void ChangeCtrl(int id)
    {
        for (int i = 0; i < contrls.Length; i++)
        {
            contrls[i].SetActive(false);
        }
        // This runs after the loop so the chosen entry ends up active; an id outside the array
        // throws after every entry has already been turned off.
        contrls[id].SetActive(true);
    }
    // test 切换控制器
    [ContextMenu("ChangeTo1")]
    public void ChangeTo1()
    {
        ChangeCtrl(0);
    }
    [ContextMenu("ChangeTo2")]
    public void ChangeTo2() 
    {
        ChangeCtrl(1);
    }
    [ContextMenu("ChangeTo3")]
    public void ChangeTo3() {
        ChangeCtrl(2);
    }
    
}
