/*
 * Each frame copies the loading value onto a fill image and slides a marker between MinPos and
 * MaxPos; the context menu entries take those bounds from the marker's current x position.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingPos : MonoBehaviour
{
    public Loading loadvulae;
    public float MaxPos;
    public float MinPos;
    public Image schledule;
    public RectTransform rectpos;
    public void SetPos(float value)
    {
        if (rectpos)
        {
            // Linear interpolation: value 0.5 with MinPos -200 and MaxPos 200 puts the marker at x
            // 0, and its y stays unchanged.
            Vector2 targetpos = new Vector2(MinPos + (MaxPos - MinPos) * value, rectpos.anchoredPosition.y);
            rectpos.anchoredPosition = targetpos;
        }
        schledule.fillAmount = value;
    }
    void Update()
    {
        SetPos(loadvulae.value);
    }
    [ContextMenu("获取MinPos")]
    public void GetCurrentPos()
    {
        MinPos = rectpos.anchoredPosition.x;
    }
    [ContextMenu("获取MaxPos")]
    public void GetCurrentPos2()
    {
        MaxPos = rectpos.anchoredPosition.x;
    }
}
