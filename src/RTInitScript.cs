/*
 * Resizes each listed render texture to the current screen size when this component awakes.
 */
using System.Collections.Generic;
using UnityEngine;

public class RTInitScript : MonoBehaviour
{
    public List<RenderTexture> list;
    public void Awake()
    {
        for (int i = 0; i < list.Count; i++)
        {
            list[i].width = Screen.width;
            list[i].height = Screen.height;
        }
    }
}
