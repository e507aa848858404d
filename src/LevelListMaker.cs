/*
 * Rebuilds a list of clones of template. Earlier clones are destroyed, then count new ones are put
 * under the template's parent, named after it with 1 to count appended (template "Level" gives
 * Level1, Level2) and activated; count 0 just clears the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelListMaker : MonoBehaviour
{
    public GameObject template;

    public List<GameObject> list = new List<GameObject>();

    public List<GameObject> MakeList(int count)
    {
        for (int i = 0; i < list.Count; i++)
        {
            Destroy(list[i]);
        }
        list.Clear();
        for (int i = 0; i < count; i++)
        {
            GameObject item = Instantiate(template);
            item.name = template.name + (i + 1);
            item.transform.SetParent(template.transform.parent, false);
            item.SetActive(true);
            list.Add(item);
        }
        return list;
    }
}
