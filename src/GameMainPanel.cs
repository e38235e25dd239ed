using UnityEngine;

/// <summary>
/// 游戏主面板
/// </summary>
public class GameMainPanel : MonoBehaviour
{
    /// <summary>
    /// 音乐关闭图片
    /// </summary>
    public UISprite musicCloseSp;
    /// <summary>
    /// 最高得分
    /// </summary>
    public UILabel scoreLabel;
    /// <summary>
    /// 玩
    /// </summary>
    public UILabel playLabel;

    /// <summary>
    /// 唤醒,在start 之前
    /// </summary>
    private void Awake ( )
    {
        // Runs in Awake so the label already has its text before any Start runs.
        playLabel.text = GameData.Instance.textArray [ 9 ];
    }

    // Start is called before the first frame update
    void Start ( )
    {
        //监听数据变化
        GameData.Instance.GameDataChangeEvent += GameDataChangeRespond;
        //回调
        GameDataChangeRespond ( GameDataType.BestScore );
    }

    /// <summary>
    /// 当 激活时
    /// </summary>
    private void OnEnable ( )
    {
        //update music
        InitMusicBg ( );
    }

    // Update is called once per frame
    void Update ( )
    {

    }

    #region 各种按钮操作
    /// <summary>
    /// 初始化背景音乐
    /// </summary>
    private void InitMusicBg ( )
    {
        // The close icon is shown when music is off, the reverse of the flag.
        if ( GameData.Instance.IsCanPlayBgm )
        {
            UpdateMusicBtn ( false );
        }
        else
        {
            UpdateMusicBtn ( true );
        }
    }
    #endregion
    #region 基本按钮操作
    /// <summary>
    /// 开始游戏
    /// </summary>
    public void OnClickStartGame ( )
    {
        //开关音效
        AudioManager.Instance.playSoundEffect ( SoundEffects.ClickBtn );
        //切换场景,将最后的场景布置出来
        EventSender.Instance.TriggerStartGameEvent ( gameObject, new MyEventArgs ( 1, string.Empty ) );
        UIManager.Instance.ShowHidePanel ( "GameMainPanel", false, 3 );
        UIManager.Instance.ShowHidePanel ( "CommonPanel", false, 3 );
    }

    /// <summary>
    /// 排行榜
    /// </summary>
    public void OnClickRankBtn ( )
    {
        //开关音效
        AudioManager.Instance.playSoundEffect ( SoundEffects.ClickBtn );
        UIManager.Instance.ShowHidePanel ( "RankPanel", true, 3 );
        UIManager.Instance.ShowHidePanel ( "GameMainPanel", false, 3 );
    }

    /// <summary>
    /// 分享按钮
    /// </summary>
    public void OnClickShareBtn ( )
    {
        //开关音效
        AudioManager.Instance.playSoundEffect ( SoundEffects.ClickBtn );
    }

    /// <summary>
    /// 设置背景显示
    /// </summary>
    public void OnClickSetBtn ( )
    {
        //开关音效
        AudioManager.Instance.playSoundEffect ( SoundEffects.ClickBtn );
        // Toggles the stored music setting and shows the close icon when music is turned off.
        if ( GameData.Instance.IsCanPlayBgm )
        {
            GameData.Instance.IsCanPlayBgm = false;
            UpdateMusicBtn ( true );
        }
        else
        {
            GameData.Instance.IsCanPlayBgm = true;
            UpdateMusicBtn ( false );
        }
    }

    /// <summary>
    /// 更新音乐按钮
    /// </summary>
    /// <param name="value"></param>
    private void UpdateMusicBtn ( bool value )
    {
        musicCloseSp.gameObject.SetActive ( value );
    }

    /// <summary>
    /// 商店
    /// </summary>
    public void OnClickSkinBtn ( )
    {
        //开关音效
        AudioManager.Instance.playSoundEffect ( SoundEffects.ClickBtn );
        UIManager.Instance.ShowHidePanel ( "SkinPanel", true, 3 );
        UIManager.Instance.ShowHidePanel ( "GameMainPanel", false, 3 );
        // Raises the camera pivot to make room for the skin panel.
        StartEffectController.Instance.OpenSkinPanelUpDownCamera ( true );
    }

    /// <summary>
    /// 签到按钮
    /// </summary>
    public void OnClickSignBtn ( )
    {
        //开关音效
        AudioManager.Instance.playSoundEffect ( SoundEffects.ClickBtn );
        //弹出签到
        UIManager.Instance.ShowHidePanel ( "SignPanel", true, 3 );
        UIManager.Instance.ShowHidePanel ( "GameMainPanel", false, 3 );
    }

    /// <summary>
    /// 跳转至商店
    /// </summary>
    public void OnClickShopBtn ( )
    {
        //开关音效
        AudioManager.Instance.playSoundEffect ( SoundEffects.ClickBtn );
        //切换到商店
        UIManager.Instance.ShowHidePanel ( "ShopPanel", true, 3 );
        UIManager.Instance.ShowHidePanel ( "GameMainPanel", false, 3 );
    }
    #endregion
    #region 数据变化回调方法
    /// <summary>
    /// 数据变化 更新数据
    /// </summary>
    /// <param name="type"></param>
    public void GameDataChangeRespond ( GameDataType type )
    {
        if ( type == GameDataType.BestScore || type == GameDataType.None )
        {
            scoreLabel.text = string.Empty + GameData.Instance.BestScore;
        }
    }
    #endregion

}
