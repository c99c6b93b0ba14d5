/*
 * Each frame, and on enable, stretches the rope texture's tiling to match the length between the
 * line's first two points.
 */
using System.Collections.Generic;
using UnityEngine;

public class HighLightRope : MonoBehaviour
{
    public LineRenderer lr;
    public List<Material> materials;
    public List<float> wids;
    public float basicDistance = 4;
    // Update is called once per frame
    void Update()
    {
        var length = Vector3.Distance(lr.GetPosition(0),lr.GetPosition(1));
        Debug.Log(length);
        // Length 8 with basicDistance 4 tiles the texture twice.
        lr.materials[0].SetTextureScale("_MainTex",new Vector2(length/basicDistance,1));
    }

    void OnEnable(){
        Update();
    }
}
