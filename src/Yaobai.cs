/*
 * Rocks endlessly between its starting rotation and z of -20 degrees.
 */
using UnityEngine;
using DG.Tweening;
public class Yaobai : MonoBehaviour
{
    void Awake(){
        transform.DORotate(new Vector3(0,0,-20),0.6f).SetEase(Ease.Linear).SetLoops(-1,LoopType.Yoyo);
    }
    
}
