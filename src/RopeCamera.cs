/*
 * Plays a win effect when WinPlay is called or Space is pressed. The sprite fades to white and the
 * win sound plays, while vision falls from 1 to 0 over one second; then the mask moves to endV3 in
 * a restarting loop. Every rendered frame passes vision to the material's _Glossiness and blits
 * the image through it.
 */
using UnityEngine;
using DG.Tweening;

public class RopeCamera : MonoBehaviour
{
    public static RopeCamera instance;
    public Material material;
    [Range(0,1)]
    public float vision = 1;
    public float hideTime = 0.6f;
    public float moveTime = 3;
    public SpriteRenderer sr;
    public GameObject maskObj;
    public Vector3 startV3;
    public Vector3 endV3;
    void Awake(){
        instance = this;
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space)){
            WinPlay();
        }
    }
    public void WinPlay(){
        sr.DOColor(Color.white,hideTime);
        DOTween.To(()=>vision, x=> vision = x, 0, 1).OnComplete(()=>{
            vision = 0;
            maskObj.transform.DOMove(endV3,moveTime).SetLoops(-1,LoopType.Restart);
        });
        GameSceneManager.Instance.PlayWinSound();
    }
    private void OnRenderImage(RenderTexture src, RenderTexture dest)
    {
        material.SetFloat("_Glossiness", vision);
        Graphics.Blit(src, dest, material);
    }
}
