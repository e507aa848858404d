using UnityEngine;
using DG.Tweening;

/// <summary>
/// Endlessly cycles the light red, green, blue and back.
/// </summary>
public class LightChange : MonoBehaviour
{
    private Light lightSource;
    // Use this for initialization
    void Start()
    {
        lightSource= GetComponent<Light>();
        Sequence s = DOTween.Sequence();
        s.Append(lightSource.DOColor(Color.red, 0.5f));
        s.Append(lightSource.DOColor(Color.green, 0.5f));
        s.Append(lightSource.DOColor(Color.blue, 0.5f));
        s.SetLoops(-1, LoopType.Yoyo);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
