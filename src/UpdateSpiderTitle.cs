/*
 * Widens the spiderSelect highlight when the pointer enters this button and shrinks it to 200 on
 * exit, each over half a second. The target depends on the object's name: 660 for StartBtn, 535
 * for HelpBtn, 785 otherwise. SetTarget ties each tween to spiderSelect so the next DOKill stops
 * it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class UpdateSpiderTitle : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler
{
    public RectTransform spiderSelect;
    private float width;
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
        width = spiderSelect.sizeDelta.x;
        if (gameObject.name == "StartBtn"){
            
            // Kills only the highlight's tweens, so running loops such as pulses or swings go on.
            spiderSelect.DOKill();
            DOTween.To(()=>width,x=>width = x,660,0.5f).SetTarget(spiderSelect).OnUpdate(()=>{
                    spiderSelect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,width);
                });
        }else if (gameObject.name == "HelpBtn"){
            spiderSelect.DOKill();
            DOTween.To(()=>width,x=>width = x,535,0.5f).SetTarget(spiderSelect).OnUpdate(()=>{
                    spiderSelect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,width);
                });
        }else{
            spiderSelect.DOKill();
            DOTween.To(()=>width,x=>width = x,785,0.5f).SetTarget(spiderSelect).OnUpdate(()=>{
                spiderSelect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,width);
            });
        }
    }

    
    public void OnPointerExit(PointerEventData eventData)
    {
        // 鼠标移出时，的时候需要做的逻辑
        spiderSelect.DOKill();
        // Shrinks from the last value the width field held; if the grow was killed at 430, it runs
        // from 430 to 200.
        DOTween.To(()=>width,x=>width = x,200,0.5f).SetTarget(spiderSelect).OnUpdate(()=>{
                    spiderSelect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,width);
                });
    }
}
