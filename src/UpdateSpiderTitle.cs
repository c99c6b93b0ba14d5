using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

/// <summary>
/// Widens the selection highlight to a per-button width on hover and shrinks it on exit.
/// </summary>
public class UpdateSpiderTitle : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler
{
    public RectTransform spiderSelect;
    private float setv;
    private TweenCallback callback;
    void Start()
    {
        
    }

    void Update()
    {
        
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        // 鼠标进入时，的时候需要做的逻辑
        setv = spiderSelect.sizeDelta.x;
        if (gameObject.name == "StartBtn"){
            
            // Kills every DOTween tween in the game, not only this highlight, so running loops
            // such as pulses or swings stop too.
            DOTween.KillAll();
            DOTween.To(()=>setv,x=>setv = x,660,0.5f).OnUpdate(()=>{
                    spiderSelect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,setv);
                });
        }else if (gameObject.name == "HelpBtn"){
            DOTween.KillAll();
            DOTween.To(()=>setv,x=>setv = x,535,0.5f).OnUpdate(()=>{
                    spiderSelect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,setv);
                });
        }else{
            DOTween.KillAll();
            // Any button name other than StartBtn or HelpBtn gets the widest setting, 785.
            DOTween.To(()=>setv,x=>setv = x,785,0.5f).OnUpdate(()=>{
                spiderSelect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,setv);
            });
        }
    }

    
    public void OnPointerExit(PointerEventData eventData)
    {
        // 鼠标移出时，的时候需要做的逻辑
        DOTween.KillAll();
        // Every button shrinks back to the same resting width of 200.
        DOTween.To(()=>setv,x=>setv = x,200,0.5f).OnUpdate(()=>{
                    spiderSelect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,setv);
                });
    }
}
