/*
 * Drives the HUD from GameWinPointDetector each frame. The bar shows t over checkTime, the gou
 * image shows while t is positive without a win, and the next image shows once isWin is set. With
 * no detector, the bar is full and both images hide. The two click handlers hand scene changes to
 * GameSceneManager.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class GameUIPanel : MonoBehaviour
{
    public static GameUIPanel instance;
    public Image sliderImage;
    public Image gouImage;
    public Image nextImage;
    void Awake(){
        instance = this;
        sliderImage.fillAmount = 0;
        gouImage.gameObject.SetActive(false);
        nextImage.gameObject.SetActive(false);
        // Loops forever as a yoyo, easing the scale up to 1.3 over one second and back.
        nextImage.transform.DOScale(Vector3.one * 1.3f,1).SetEase(Ease.InCirc).SetLoops(-1,LoopType.Yoyo);
    }

    // Update is called once per frame
    void Update()
    {
        if (GameWinPointDetector.instance == null){
            sliderImage.fillAmount = 1;
            gouImage.gameObject.SetActive(false);
            nextImage.gameObject.SetActive(false);
        }else{
            // For example, t of 1.5 with checkTime 3 fills half the bar.
            sliderImage.fillAmount = GameWinPointDetector.instance.t / GameWinPointDetector.instance.checkTime;
            if (GameWinPointDetector.instance.isWin == true){
                nextImage.gameObject.SetActive(true);
                gouImage.gameObject.SetActive(false);
                
            }else if (GameWinPointDetector.instance.t > 0){
                gouImage.gameObject.SetActive(true);
                nextImage.gameObject.SetActive(false);
                
            }else{
                gouImage.gameObject.SetActive(false);
                nextImage.gameObject.SetActive(false);
            }
        }
    }

    public void Next_OnClick(){
        GameSceneManager.Instance.LoadNextSecene();
    }
    public void Quit_OnClick(){
        GameSceneManager.Instance.LoadSecene0();
    }
}
