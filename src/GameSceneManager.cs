/*
 * Keeps one persistent manager that owns the background music, the sound effects and scene
 * switching by build index. The first instance registers itself as Instance in Awake, survives
 * scene loads and starts the looping menu music, while later instances leave Instance untouched.
 * Scene loads either step CurrentSceneIndex forward or reset it to zero. Each time an effect
 * plays, its clip is loaded from Resources by the enum value's name, and one effect has its own
 * source so it does not replace the shared effect clip.
 */
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

[RequireComponent(typeof(AudioSource))]
public class GameSceneManager : MonoBehaviour
{
    public static GameSceneManager Instance;

    public int CurrentSceneIndex;

    public System.Action MusicAction;
    /// <summary>
    /// 背景音乐组件
    /// </summary>
    public AudioSource BackgroundMusic;
    /// <summary>
    /// 音效组件
    /// </summary>
    public AudioSource EffectMusic;
    /// <summary>
    /// 音乐缓存
    /// </summary>
    private Dictionary<MusicName, AudioClip> myMusic;

    public AudioSource TusiMusic;
    public GameObject helpPanel;
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            // Keeps this object across scene loads, so the music and the scene counter persist.
            DontDestroyOnLoad(this);
            myMusic = new Dictionary<MusicName, AudioClip>();

            LoadAllMusic();
            Debug.Log("manger start");
            // Clips are looked up in Resources by the enum value's name, so each MusicName entry
            // must match a clip file name.
            BackgroundMusic.clip = Resources.Load<AudioClip>(MusicName.界面音乐循环.ToString());
            BackgroundMusic.loop = true;
            BackgroundMusic.Play();

        }
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // P advances to the next scene from any scene, without going through the menu buttons.
        if(Input.GetKeyDown(KeyCode.P))
        {
            LoadNextSecene();
        }
    }


    public void LoadNextSecene()
    {
        BackgroundMusic.Pause();
        // The index is incremented before loading, so it must stay within the build's scene count;
        // e.g. from 0 the next load is scene 1.
        CurrentSceneIndex++;
        SceneManager.LoadScene(CurrentSceneIndex);
    }


    public void PlayWinSound()
    {
        BackgroundMusic.clip = Resources.Load<AudioClip>(MusicName.游戏背景循环.ToString());
        BackgroundMusic.Play();
    }


    public void LoadSecene0()
    {
        CurrentSceneIndex = 0;
        SceneManager.LoadScene(0);
        // Unlike LoadNextSecene, this also restarts the menu loop clip after pausing.
        BackgroundMusic.Pause();
        BackgroundMusic.clip = Resources.Load<AudioClip>(MusicName.界面音乐循环.ToString());
        BackgroundMusic.Play();
    }


    public void OnClickSetting()
    {
    }

    public void OnClickCredit()
    {
    }

    public void OnClickExit()
    {
        Application.Quit();
    }

    public void OnClickStartGame()
    {
        
        // Goes through Instance, so a button wired to another copy of this component still drives
        // the persistent one.
        Instance.LoadNextSecene();
    }

    public void OnClick_Help()
    {
        helpPanel.gameObject.SetActive(true);
    }
    public void OnClose_Help()
    {
        helpPanel.gameObject.SetActive(false);
    }

    private void LoadAllMusic()
    {
    }
    /// <summary>
    /// 播放音效
    /// </summary>
    /// <param name="musicName">音乐名称枚举类型</param>
    public void PlayEffectMusic(MusicName musicName, bool isloop = false,bool isdelay=false)
    {
        // For looping requests, the call returns if the same clip is already playing, so
        // RopeManager can call this every frame while dragging without restarting the loop.
        if (isloop && EffectMusic.clip!=null)
        {
            if (musicName.ToString() == EffectMusic.clip.name)
            {
                if(EffectMusic.isPlaying)
                {
                    return;
                }
            }
        }

        // This effect goes to its own source and returns early, so it neither replaces the shared
        // effect clip nor changes its loop flag.
        if(musicName == MusicName.吐丝音效)
        {
            TusiMusic.clip = Resources.Load<AudioClip>(musicName.ToString());
            TusiMusic.Play();
            return;
        }

        Debug.Log("播放音效-" + musicName.ToString());
        EffectMusic.clip = Resources.Load<AudioClip>(musicName.ToString());
            EffectMusic.loop = isloop;
        if(isdelay)
        {
            EffectMusic.PlayDelayed(0.1f);
        }
        else
        {
            EffectMusic.Play();
        }
    }
    public void OverStringEffectMusic()
    {
        // Pauses the effect source only when its current clip is the looping pull effect, so a
        // one-shot effect that is still playing is left alone.
        if (EffectMusic.clip != null)
        {
            if (EffectMusic.clip.name == MusicName.拉扯循环音效.ToString())
            {
                EffectMusic.Pause();
            }
        }
    }
}
