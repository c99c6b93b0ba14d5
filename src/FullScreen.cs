/*
 * Scales each listed sprite object at start so that it matches the main orthographic camera's view
 * along that view's longer side, then centres it on the camera. Start walks the list once, so
 * later changes to the camera size or aspect are not followed.
 */
using System.Collections.Generic;
using UnityEngine;

public class FullScreen : MonoBehaviour
{
    public List<GameObject> fullObj;
    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < fullObj.Count; i++)
        {
            MatchSpriteToCamera(fullObj[i]);
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void MatchSpriteToCamera(GameObject spriteObj)
    {
        SpriteRenderer sprite = null;
        if (spriteObj != null)
        {
            sprite = spriteObj.GetComponent<SpriteRenderer>();
        }
        Vector3 scale = spriteObj.transform.localScale;
        // Orthographic size is half the view height, so the full height is twice it, and the width
        // follows from the aspect ratio.
        float cameraHeight = Camera.main.orthographicSize * 2;
        float cameraWidth = cameraHeight * Camera.main.aspect;
        // Scales by the longer side of the view: e.g. height 10 and width 17.8 use 17.8 divided by
        // the sprite's world width, so a landscape view is matched across its width.
        if (cameraHeight >= cameraWidth)
        {
            scale *= cameraHeight / sprite.bounds.size.y;
        }
        else
        {
            scale *= cameraWidth / sprite.bounds.size.x;
        }
        spriteObj.transform.localScale = scale;
        // Keeps the object's own z, so its depth is not changed by the move.
        spriteObj.transform.position = new Vector3(Camera.main.transform.position.x,
            Camera.main.transform.position.y, spriteObj.transform.position.z);
    }
}
