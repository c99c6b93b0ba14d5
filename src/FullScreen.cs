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
            MatchingAnimatorToCamera(fullObj[i]);
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Scales uniformly until the sprite spans the camera's larger view side, then centres it on
    /// the camera keeping its own z. Size 5 at aspect 16/9 gives a 17.8-wide view, so an 8.9-wide
    /// sprite doubles.
    /// </summary>
    private void MatchingAnimatorToCamera(GameObject _objanimator)
    {
        SpriteRenderer sprite = null;
        if (_objanimator != null)
        {
            sprite = _objanimator.GetComponent<SpriteRenderer>();
        }
        Vector3 scale = _objanimator.transform.localScale;
        float cameraHeight = Camera.main.orthographicSize * 2;
        float cameraWidth = cameraHeight * Camera.main.aspect;
        if (cameraHeight >= cameraWidth)
        {
            scale *= cameraHeight / sprite.bounds.size.y;
        }
        else
        {
            scale *= cameraWidth / sprite.bounds.size.x;
        }
        _objanimator.transform.localScale = scale;
        _objanimator.transform.position = new Vector3(Camera.main.transform.position.x,
            Camera.main.transform.position.y, _objanimator.transform.position.z);
    }
}
