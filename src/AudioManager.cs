/*
 * Keeps one persistent audio object that plays looping background music and short sound effects.
 * Start takes four AudioSource components from this object: the first plays background music and
 * the other three take turns playing effects. The music flag is copied from GameData when Start
 * runs. It is re-read whenever GameData raises a Music change, and the music is then played or
 * paused to match. Start must run before playBackgroundMusic, ChangeBGM or playSoundEffect,
 * because the audio sources are assigned there.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so each new AudioManager replaces the previous reference.
    /// </summary>
    public static AudioManager Instance;


    public void Awake()
    {
        Instance = this;
        // Keeps this object, with its clips and audio sources, alive across scene loads.
        DontDestroyOnLoad(gameObject);
    }

    //bgm 
    public AudioClip bgm_MainPanel;
    public AudioClip bgm_ComonBg0;
    public AudioClip bgm_ComonBg1;
    public AudioClip bgm_ComonBg2;
    public AudioClip bgm_ComonBg3;
    public AudioClip bgm_ComonBg4;
    //音效 
    public AudioClip clickBalloon;
    public AudioClip death_Flat;
    public AudioClip death_Obstacle;
    public AudioClip getDiamond;
    public AudioClip pop_OnFlat;
    public AudioClip pop_WaterBall;
    public AudioClip popSkyPro;
    public AudioClip signSuccess;
    public AudioClip getAddSpeed;
    public AudioClip getExtrolScore;
    public AudioClip shareSuccess;
    public AudioClip dropWater;
    public AudioClip clickBtn;
    /// <summary>
    /// 背景音量
    /// </summary>
    public float backgroundMusicVolume;
    /// <summary>
    /// 音效音量
    /// </summary>
    public float soundEffectsVolume;
    /// <summary>
    /// Set in Start from the first AudioSource on this object.
    /// </summary>
    private AudioSource backgroundAudio;
    /// <summary>
    /// Three effect slots, so up to three effects can overlap; a fourth call reuses the slot used
    /// longest ago.
    /// </summary>
    private AudioSource[] soundEffectsAudio;
    /// <summary>
    /// 下次要播放的音效下标
    /// </summary>
    private int nextSoundEffectsAudioIndex;
    /// <summary>
    /// Cached copy of GameData.Instance.IsCanPlayBgm; when false it silences both music and
    /// effects.
    /// </summary>
    private bool isCanPlayMusic;
    private int currentSkinID;  //现在换的皮肤id

    #region 初始化

    public void Start()
    {
        // Init runs before the subscription, so the flag is already set before any change event
        // can arrive.
        Init();
        GameData.Instance.GameDataChangeEvent += HandleGameDataChangeEvent;
        //获得组件
        AudioSource[] audioSources = transform.GetComponents<AudioSource>();
        // Needs at least four AudioSource components on this object; with fewer, indexing at this
        // line or the next ones throws.
        backgroundAudio = audioSources[0];
        soundEffectsAudio = new AudioSource[3];
        soundEffectsAudio[0] = audioSources[1];
        soundEffectsAudio[1] = audioSources[2];
        soundEffectsAudio[2] = audioSources[3];
        //背景循环播放
        backgroundAudio.loop = true;
        //设置播放背景的声音
        backgroundAudio.volume = Mathf.Clamp01(backgroundMusicVolume);
        //设置播放音效的声音
        soundEffectsAudio[0].volume = Mathf.Clamp01(soundEffectsVolume);
        soundEffectsAudio[1].volume = Mathf.Clamp01(soundEffectsVolume);
        // Clamp01 limits inspector values to 0..1 (1.5 becomes 1). playSoundEffect later
        // overwrites each slot's volume with its own per-clip value.
        soundEffectsAudio[2].volume = Mathf.Clamp01(soundEffectsVolume);
    }




    /// <summary>
    /// 初始化 背景音乐 音效
    /// </summary>
    private void Init()
    {
        isCanPlayMusic = GameData.Instance.IsCanPlayBgm;
        currentSkinID = GameData.Instance.Skin_SelectedID;
    }
    #endregion

    #region 播放背景音乐

    public void playBackgroundMusic()
    {
        if (isCanPlayMusic)
        {
            backgroundAudio.Play();
        }
        else
        {
            // Called both when music is turned off and when HandleGameDataChangeEvent reports a
            // change.
            backgroundAudio.Pause();
        }
    }

    //typeIndex：0-无专场。1-节日。2-关卡。3-皮肤获得。4-体型变化。5;-首页播放页

    public void ChangeBGM(int typeIndex, bool isNeedPlay)
    {
        // Type 2 uses a fixed volume of 0.8; every other type restores backgroundMusicVolume.
        if (typeIndex == 2)
        {
            backgroundAudio.volume = 0.8f;
        }
        else
        {
            backgroundAudio.volume = backgroundMusicVolume;
        }

        // A typeIndex outside 0..5 keeps the current clip, although the volume has already been
        // changed above.
        switch (typeIndex)
        {
            case 0: backgroundAudio.clip = bgm_ComonBg0; break;
            case 1: backgroundAudio.clip = bgm_ComonBg1; break;
            case 2: backgroundAudio.clip = bgm_ComonBg2; break;
            case 3: backgroundAudio.clip = bgm_ComonBg3; break;
            case 4: backgroundAudio.clip = bgm_ComonBg4; break;
            case 5: backgroundAudio.clip = bgm_MainPanel; break;
        }
        // With isNeedPlay false the clip is swapped but not started here.
        if (isNeedPlay && isCanPlayMusic)
        {
            backgroundAudio.Play();
        }
    }

    #endregion

    #region 播放音效


    /// <summary>
    /// 播放音效
    /// </summary>
    /// <param name="soundEffect">需要播放的音效 </param>
    public void playSoundEffect(SoundEffects soundEffect)
    {
        // An effect plays only when both the music flag and GameData's effect flag are on.
        if (!isCanPlayMusic || !GameData.Instance.IsCanPlaySounEffect)
        {
            return;
        }
        AudioClip _audio = null;
        // Pitch is always reset to 1, which clears any pitch left on a reused slot.
        float _soundSpeed = 1;
        float _volume = 1;
        switch (soundEffect)
        {
            case SoundEffects.ClickBalloon:
                _audio = clickBalloon;
                break;
            case SoundEffects.Death_Flat:
                _audio = death_Flat;
                break;
            case SoundEffects.Death_Obstacle:
                _audio = death_Obstacle;
                break;
            case SoundEffects.GetDiamond:
                _audio = getDiamond;
                _volume = 0.6f;
                break;
            case SoundEffects.Pop_OnFlat:
                _audio = pop_OnFlat;
                break;
            case SoundEffects.Pop_WaterBall:
                _audio = pop_WaterBall;
                break;
            case SoundEffects.PopSkyPro:
                // Reads the live selected skin from GameData, not the cached currentSkinID, so
                // PopSkyPro is silent while SkinName.Game_3 is selected.
                if (GameData.Instance.Skin_SelectedID == (int)SkinName.Game_3)
                {
                    return;
                }
                _audio = popSkyPro;
                _volume = 0.5f;
                break;
            case SoundEffects.SignSuccess:
                _audio = signSuccess;
                _volume = 0.5f;
                break;
            case SoundEffects.GetAddSpeed:
                _audio = getAddSpeed;
                _volume = 0.5f;
                break;
            case SoundEffects.GetExtrolScore:
                _audio = getExtrolScore;
                _volume = 0.8f;
                break;
            case SoundEffects.ShareSuccess:
                _audio = shareSuccess;
                break;
            case SoundEffects.DropWater:
                _audio = dropWater;
                break;
            case SoundEffects.ClickBtn:
                _audio = clickBtn;
                break;
        }
        // An enum value with no case leaves _audio null, and that null clip is still assigned and
        // played on the slot.
        soundEffectsAudio[nextSoundEffectsAudioIndex].pitch = _soundSpeed;
        soundEffectsAudio[nextSoundEffectsAudioIndex].clip = _audio;
        soundEffectsAudio[nextSoundEffectsAudioIndex].volume = _volume;
        soundEffectsAudio[nextSoundEffectsAudioIndex].Play();
        // Round-robin over the slots: 0, 1, 2, then back to 0.
        nextSoundEffectsAudioIndex = (nextSoundEffectsAudioIndex + 1) % soundEffectsAudio.Length;
    }

    #endregion

    public void HandleGameDataChangeEvent(GameDataType type)
    {
        // Other data types are ignored here.
        if (type == GameDataType.Music)
        {
            this.isCanPlayMusic = GameData.Instance.IsCanPlayBgm;
            // Applies the new flag at once: music plays if it is now on and pauses if it is off.
            this.playBackgroundMusic();
        }
    }
}
