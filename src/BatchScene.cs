/*
 * Combines this object's children into static batches on Start; a context-menu action strips every
 * EvolvePrefab component from the hierarchy.
 */
using UnityEngine;

public class BatchScene : MonoBehaviour
{



    // Use this for initialization
    void Start()
    {
        StaticBatchingUtility.Combine(gameObject);
    }


    [ContextMenu("clear")]
    void ClearPre()
    {
        PrefabEvolution.EvolvePrefab[] evolvePrefabs = transform.GetComponentsInChildren<PrefabEvolution.EvolvePrefab>();
        for (int i = 0; i < evolvePrefabs.Length; i++)
        {
            // DestroyImmediate lets the action run in edit mode too.
            DestroyImmediate(evolvePrefabs[i]);
        }
    }

}
