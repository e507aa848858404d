/*
 * Converts nowColor into an "r,g,b,255" string of 0–255 channel values, run from the inspector
 * context menu.
 */
using UnityEngine;

public class GetColorData : MonoBehaviour {

    public Color nowColor;  //颜色对象


    public string colordata; //颜色数据

    /// <summary>
    /// 获取0-255颜色数据
    /// </summary>
    [ContextMenu("获取颜色")]
    public void GetColor()
    {
        Color col = nowColor;

        colordata = string.Empty;

        // Truncates rather than rounds, so 0.5 gives 127; alpha is always written as 255.
        colordata += (int)(col.r * 255)+",";  //获取方式，获取当前颜色的*255的int位，这个赋值为0-255

        colordata += (int)(col.g * 255) + ",";

        colordata += (int)(col.b * 255) + ",";

        colordata +=  255;
    }

}
