/*
 * Copies the effects slider's value onto the volume of both effect audio sources.
 */
using UnityEngine.UI;
using UnityEngine;

public class AudioControl : MonoBehaviour
{
    public Slider Slider_Fx;
    public AudioSource Fx1;
    public AudioSource Fx2;

    public void Volume()
    {
        Fx1.volume = Slider_Fx.value;
        Fx2.volume = Slider_Fx.value;
    }
}
