// Saved player data (PlayerPrefs), the change events and the free-gift countdown.
using System;
using UnityEngine;

/// <summary>
/// A single persistent GameData object owns the saved data. Most properties read PlayerPrefs on
/// every get, so they always reflect storage. Setters write and call Save at once. Only the
/// diamond, best score, music, total time and total distance setters raise GameDataChangeEvent.
/// </summary>
public class GameData : MonoBehaviour
{
    private static GameData instance;
    /// <summary>
    /// This getter is the only place instance is assigned, so Init runs once for each GameData
    /// object it builds. If that object is destroyed, a new one is created and Init runs again.
    /// </summary>
    public static GameData Instance
    {
        get
        {
            // Unity 的假空: 物体被销毁后也为 null
            if (instance == null)
            {
                GameObject go = new GameObject("GameData");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<GameData>();
                instance.Init();
            }
            return instance;
        }
    }

    public delegate void GameDataChangeHandle(GameDataType type);
    public event GameDataChangeHandle GameDataChangeEvent;
    /// <summary>
    /// The second argument is the whole seconds left, rounded up. It is 0 when a running countdown
    /// stops.
    /// </summary>
    public delegate void GiftTimeHandle(int second);
    public event GiftTimeHandle GiftTimeEvent;

    // PlayerPrefs 键
    private const string DiamondAllNumKey = "DiamondAllNum";
    /// <summary>
    /// These strings are the stored keys. Changing one makes existing saves read back as the
    /// getter's default.
    /// </summary>
    private const string BestScoreKey = "BestScore";
    private const string IsCanPlayBgmKey = "IsCanPlayBgm";
    private const string IsCanPlaySoundEffectKey = "IsCanPlaySoundEffect";
    private const string IsCanShakeKey = "IsCanShake";
    private const string IsCanPlayADSKey = "IsCanPlayADS";
    private const string SkinSelectedIDKey = "SkinSelectedID";
    private const string IsEnterRankKey = "IsEnterRank";
    private const string IsFirstPlayGameKey = "IsFirstPlayGame";
    private const string GameAllTimeKey = "GameAllTime";
    private const string GameAllDistanceKey = "GameAllDistance";
    private const string IsNeedCaltimeKey = "IsNeedGiftTime";
    private const string GiftTimeLeftKey = "GiftTimeLeft";
    private const string RankScoreKey = "RankScoreData";
    private const string LastOpenDayKey = "LastOpenDay";
    /// <summary>
    /// The skin id is appended to the prefix, e.g. id 3 gives "SkinLockAddNum_3". Each skin
    /// therefore has its own key.
    /// </summary>
    private const string SkinLockAddNumKey = "SkinLockAddNum_";
    private const string SkinLockStateKey = "SkinLockState_";

    // 礼包倒计时时长(秒)
    public const float GiftTimeLength = 600f;

    public string[] textArray;
    public bool isRestart;

    /// <summary>
    /// Only Update and the IsNeedCaltime setter change these countdown fields. giftTimeLeft counts
    /// down in float seconds. lastShowSecond is the last whole second reported, so saving and
    /// notifying happen once per second rather than every frame.
    /// </summary>
    private bool isNeedCaltime;
    private float giftTimeLeft;
    private int lastShowSecond;
    private int lastOpenDay;

    /// <summary>
    /// LastOpenDay is read before today's day is written, so lastOpenDay holds the previous run's
    /// day, or 0 on a first run. With no GameBridge, the language code is an empty string, which
    /// LanguageData treats as English.
    /// </summary>
    private void Init()
    {
        textArray = LanguageData.GetTextData(GameBridge.Instance != null ? GameBridge.Instance.GetLanguage() : string.Empty);
        LoadGiftTime();
        // 记下上次打开的日期, 存入本次日期
        lastOpenDay = PlayerPrefs.GetInt(LastOpenDayKey, 0);
        // DateTime.Now.Day is only the day of the month, 1 to 31. The 5th of two different months
        // therefore stores the same value.
        PlayerPrefs.SetInt(LastOpenDayKey, DateTime.Now.Day);
        PlayerPrefs.Save();
    }

    private void LoadGiftTime()
    {
        isNeedCaltime = PlayerPrefs.GetInt(IsNeedCaltimeKey, 0) == 1;
        // A running countdown resumes from the last value Update saved. If the flag is set but no
        // seconds were saved, it resumes from the full 600.
        giftTimeLeft = isNeedCaltime ? PlayerPrefs.GetFloat(GiftTimeLeftKey, GiftTimeLength) : 0;
        lastShowSecond = (int)Math.Ceiling(giftTimeLeft);
    }

    void Update()
    {
        if (!isNeedCaltime)
        {
            return;
        }
        // Time.deltaTime is scaled game time, so the countdown stops while Time.timeScale is 0.
        giftTimeLeft -= Time.deltaTime;
        if (giftTimeLeft <= 0)
        {
            // This goes through the property rather than the field, so the stopped state is saved
            // and GiftTimeEvent(0) fires.
            IsNeedCaltime = false;
            return;
        }
        // Example: 599.98 s rounds up to 600, equal to lastShowSecond, so nothing happens. At
        // 598.99 s it gives 599, which is saved and sent. At 0.4 s it still gives 1; only at 0 or
        // below does the countdown stop.
        int second = (int)Math.Ceiling(giftTimeLeft);
        if (second != lastShowSecond)
        {
            // 每过一整秒存一次并通知
            lastShowSecond = second;
            PlayerPrefs.SetFloat(GiftTimeLeftKey, giftTimeLeft);
            PlayerPrefs.Save();
            if (GiftTimeEvent != null)
            {
                GiftTimeEvent(second);
            }
        }
    }

    #region 存储的数据
    public int DiamondAllNum
    {
        get { return PlayerPrefs.GetInt(DiamondAllNumKey, 0); }
        // No lower bound is kept here. Callers must check the balance before subtracting.
        set { SaveInt(DiamondAllNumKey, value); RaiseChange(GameDataType.Diamond); }
    }

    public int BestScore
    {
        get { return PlayerPrefs.GetInt(BestScoreKey, 0); }
        // The value is stored as given, with no comparison against the current best.
        set { SaveInt(BestScoreKey, value); RaiseChange(GameDataType.BestScore); }
    }

    public bool IsCanPlayBgm
    {
        // The default of 1 means music is on until it is turned off.
        get { return PlayerPrefs.GetInt(IsCanPlayBgmKey, 1) == 1; }
        set { SaveInt(IsCanPlayBgmKey, value ? 1 : 0); RaiseChange(GameDataType.Music); }
    }

    public float GameAllTime
    {
        get { return PlayerPrefs.GetFloat(GameAllTimeKey, 0); }
        set { PlayerPrefs.SetFloat(GameAllTimeKey, value); PlayerPrefs.Save(); RaiseChange(GameDataType.GameAllTime); }
    }

    public int GameAllDistance
    {
        get { return PlayerPrefs.GetInt(GameAllDistanceKey, 0); }
        set { SaveInt(GameAllDistanceKey, value); RaiseChange(GameDataType.GameAllDistance); }
    }

    public bool IsCanPlaySounEffect
    {
        get { return PlayerPrefs.GetInt(IsCanPlaySoundEffectKey, 1) == 1; }
        // Unlike IsCanPlayBgm, this setter raises no change event, so listeners must read it
        // themselves.
        set { SaveInt(IsCanPlaySoundEffectKey, value ? 1 : 0); }
    }

    public bool IsCanShake
    {
        get { return PlayerPrefs.GetInt(IsCanShakeKey, 1) == 1; }
        set { SaveInt(IsCanShakeKey, value ? 1 : 0); }
    }

    // 1 = 已购买去广告
    public int IsCanPlayADS
    {
        get { return PlayerPrefs.GetInt(IsCanPlayADSKey, 0); }
        set { SaveInt(IsCanPlayADSKey, value); }
    }

    public int Skin_SelectedID
    {
        get { return PlayerPrefs.GetInt(SkinSelectedIDKey, 0); }
        set { SaveInt(SkinSelectedIDKey, value); }
    }

    public int IsEnterRank
    {
        get { return PlayerPrefs.GetInt(IsEnterRankKey, 0); }
        set { SaveInt(IsEnterRankKey, value); }
    }

    public int IsFirstPlayGame
    {
        get { return PlayerPrefs.GetInt(IsFirstPlayGameKey, 0); }
        set { SaveInt(IsFirstPlayGameKey, value); }
    }
    #endregion

    #region 礼包计时
    // true 开始 600 秒倒计时; 结束时变回 false 并通知 0
    public bool IsNeedCaltime
    {
        get { return isNeedCaltime; }
        // Setting true always restarts at 600, even while a countdown is running. Setting false
        // zeroes the time. The 0 event fires only on a running-to-stopped change, so false to
        // false is silent.
        set
        {
            bool wasRunning = isNeedCaltime;
            isNeedCaltime = value;
            giftTimeLeft = value ? GiftTimeLength : 0;
            // Setting this to the starting whole second means the first Update frame, e.g. 599.98
            // rounding to 600, does not notify.
            lastShowSecond = (int)Math.Ceiling(giftTimeLeft);
            SaveInt(IsNeedCaltimeKey, value ? 1 : 0);
            PlayerPrefs.SetFloat(GiftTimeLeftKey, giftTimeLeft);
            PlayerPrefs.Save();
            if (wasRunning && !value && GiftTimeEvent != null)
            {
                GiftTimeEvent(0);
            }
        }
    }

    // 剩余秒数, 未计时为 0
    public int CurrentGiftTime
    {
        get { return isNeedCaltime ? (int)Math.Ceiling(giftTimeLeft) : 0; }
    }
    #endregion

    #region 皮肤
    public int GetSkinLockAddNum(int id)
    {
        return PlayerPrefs.GetInt(SkinLockAddNumKey + id, 0);
    }

    public void SaveSkinLockAddNum(int id, int num)
    {
        SaveInt(SkinLockAddNumKey + id, num);
    }

    // 1 已拥有, 0 未解锁; 皮肤 0 一开始就拥有
    public int GetSkinLockState(int id)
    {
        // Skin 0 returns 1 whatever is saved, so it cannot be locked.
        return id == 0 ? 1 : PlayerPrefs.GetInt(SkinLockStateKey + id, 0);
    }

    public void UnlockSkin(int id)
    {
        SaveInt(SkinLockStateKey + id, 1);
    }
    #endregion

    #region 排行榜和日期
    // "a/b/c" 形式, 没有时为空串
    public string GetRankScoreData()
    {
        return PlayerPrefs.GetString(RankScoreKey, string.Empty);
    }

    public void SaveRankData(string data)
    {
        PlayerPrefs.SetString(RankScoreKey, data);
        PlayerPrefs.Save();
    }

    // 上次运行的日期(几号), 第一次为 0
    public int GetDateStore()
    {
        return lastOpenDay;
    }
    #endregion

    // 清除存档, 恢复默认
    public void RemoveStoreData()
    {
        // DeleteAll removes every PlayerPrefs key, not only the keys listed here. IsNeedCaltime
        // then writes a stopped countdown back and fires GiftTimeEvent(0) if one was running.
        // lastOpenDay becomes 0 so GetDateStore looks like a first run, while today's day is
        // stored for the next launch.
        PlayerPrefs.DeleteAll();
        IsNeedCaltime = false;
        lastOpenDay = 0;
        PlayerPrefs.SetInt(LastOpenDayKey, DateTime.Now.Day);
        PlayerPrefs.Save();
        // Raising None and then Music lets listeners refresh. The Music listener re-reads the bgm
        // flag, which is back at its default of on.
        RaiseChange(GameDataType.None);
        RaiseChange(GameDataType.Music);
    }

    private void SaveInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        // Every single write is flushed to disk straight away.
        PlayerPrefs.Save();
    }

    private void RaiseChange(GameDataType type)
    {
        // The event is null when nothing is subscribed.
        if (GameDataChangeEvent != null)
        {
            GameDataChangeEvent(type);
        }
    }
}
