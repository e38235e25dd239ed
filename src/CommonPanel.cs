using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 商店Panel
/// </summary>
public class CommonPanel : MonoBehaviour
{
    /// <summary>
    /// 钻石数量
    /// </summary>
    public UILabel diamondNumLabel;
    /// <summary>
    /// 当前剩余时间
    /// </summary>
    public UILabel giftTimeLabel;
    /// <summary>
    /// 领取钻石动画
    /// </summary>
    public TweenPosition giftGetDiamondTweenPos;
    /// <summary>
    /// 礼包钻石数量
    /// </summary>
    public UILabel giftDiaLabel;
    /// <summary>
    /// 礼包感叹号
    /// </summary>
    public UISprite tanHaoSp;

    //是否可以领取礼包
    private bool isCanGetGift;
    /// <summary>
    /// 缩放
    /// </summary>
    public TweenScale giftTweenScale;
    /// <summary>
    /// 可领取礼包的num
    /// </summary>
    private int giftDiamondNum = 20;
    //数据
    private int [ ] diaNumArray = { 1, 2, 3, 4, 5, 10, 50, 100 };

    /// <summary>
    /// 已购买文本
    /// </summary>
    public UILabel alredayBuyLabel;

    /// <summary>
    /// 缩放
    /// </summary>
    public TweenScale tweenScalePopTip;


    // Start is called before the first frame update
    void Start ( )
    {
        // The gift always grants giftDiamondNum diamonds; diaNumArray is not read by anything
        // shown.
        giftDiaLabel.text = "+" + giftDiamondNum;
        // Index 11 of textArray is used for the already-bought text, so the array must hold at
        // least 12 entries.
        alredayBuyLabel.text = GameData.Instance.textArray [ 11 ];
    }

    /// <summary>
    /// 当自己激活时
    /// </summary>
    private void OnEnable ( )
    {
        //循环播放 背景音效
        AudioManager.Instance.ChangeBGM ( 5, true );
        // Showing this panel also brings up the main panel and hides the in-game and loading
        // panels.
        UIManager.Instance.ShowHidePanel ( "GameMainPanel", true, 3 );
        UIManager.Instance.ShowHidePanel ( "InGamePanel", false, 3 );
        UIManager.Instance.ShowHidePanel ( "LoadingPanel", false, 3 );
        //礼包更新
        UpdateGiftState ( );
        //监听数据变化
        GameData.Instance.GameDataChangeEvent += GameDataChangeRespond;
        //回调
        GameDataChangeRespond ( GameDataType.Diamond );
        //监听礼包动画监听
        GameData.Instance.GiftTimeEvent += HandleGiftTimeEvent;
    }

    /// <summary>
    /// 禁用
    /// </summary>
    private void OnDisable ( )
    {
        //移除监听数据变化
        GameData.Instance.GiftTimeEvent -= HandleGiftTimeEvent;
        // Removes both handlers that OnEnable adds, so enabling the panel again does not subscribe
        // twice.
        GameData.Instance.GameDataChangeEvent -= GameDataChangeRespond;
    }
    // Update is called once per frame
    void Update ( )
    {

    }

    #region 礼品局域
    /// <summary>
    /// 更新礼包状态
    /// </summary>
    private void UpdateGiftState ( )
    {
        //是否可以领取
        if ( GameData.Instance.IsNeedCaltime )
        {
            // While the timer runs the gift cannot be claimed, and the exclamation mark and pulse
            // are off.
            tanHaoSp.gameObject.SetActive ( false );
            isCanGetGift = false;
            giftTweenScale.enabled = false;
        }
        else
        {
            tanHaoSp.gameObject.SetActive ( true );
            isCanGetGift = true;
            giftTweenScale.enabled = true;
        }
        //更新时间
        giftTimeLabel.text = FormatTimeShow ( GameData.Instance.CurrentGiftTime );
    }

    /// <summary>
    /// 获取 礼包更新事件
    /// </summary>
    /// <param name="num"></param>
    public void HandleGiftTimeEvent ( int num )
    {
        // A count of 0 means the timer has finished, so the whole gift state is refreshed instead
        // of the label.
        if ( num == 0 )
        {
            UpdateGiftState ( );
        }
        else
        {
            giftTimeLabel.text = FormatTimeShow ( num ) + "";
        }
    }

    /// <summary>
    /// 格式化时间展示
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    private string FormatTimeShow ( int num )
    {
        // Seconds become mm:ss; 125 gives "02:05". Minutes are not capped, so 6000 gives "100:00".
        int minute = num / 60;
        int second = num - minute * 60;
        return ( minute <= 9 ? ( "0" + minute ) : minute.ToString ( ) ) + ":" + ( second <= 9 ? ( "0" + second ) : second.ToString ( ) );
    }
    #endregion

    #region 测试按钮
    /// <summary>
    /// 测试之用 清除store
    /// </summary>
    public void OnClickClearBtn ( )
    {
        // Debug button that clears the stored data.
        GameData.Instance.RemoveStoreData ( );
    }

    /// <summary>
    /// 移除广告
    /// </summary>
    public void OnClickRemoveADSBtn ( )
    {
        Debug.Log ( "sdhf " );
        AudioManager.Instance.playSoundEffect ( SoundEffects.ClickBtn );
        // The tip pops up only when IsCanPlayADS is 1, yet the purchase is requested either way.
        if ( GameData.Instance.IsCanPlayADS == 1 )
        {
            tweenScalePopTip.gameObject.SetActive ( true );
            tweenScalePopTip.ResetToBeginning ( );
            tweenScalePopTip.PlayForward ( );
            StartCoroutine ( WaitHideTip ( ) );
        }
        GameBridge.Instance.OnClickBuy ( );
    }


    private IEnumerator WaitHideTip ( )
    {
        // The tip is hidden after 1.6 s; each click starts its own timer.
        yield return new WaitForSeconds ( 1.6f );
        tweenScalePopTip.gameObject.SetActive ( false );
    }
    #endregion

    /// <summary>
    /// 钻石 基本操作
    /// </summary>
    #region 钻石动画操作
    /// <summary>
    /// 点击了 礼包
    /// </summary>
    public void OnClickGiftBtn ( )
    {
        // When the gift is locked the click only plays a sound.
        if ( !isCanGetGift )
        {
            AudioManager.Instance.playSoundEffect ( SoundEffects.ClickBtn );
            return;
        }
        AudioManager.Instance.playSoundEffect ( SoundEffects.SignSuccess );
        giftGetDiamondTweenPos.gameObject.SetActive ( true );
        giftGetDiamondTweenPos.ResetToBeginning ( );
        giftGetDiamondTweenPos.PlayForward ( );
        //缩放变回来
        giftTweenScale.enabled = false;
        // The diamonds are added after the 0.8 s fly animation; the gift is locked from this click.
        isCanGetGift = false;
        StartCoroutine ( WaitChangeDiaNum ( ) );
    }

    /// <summary>
    /// 等待改变数据
    /// </summary>
    /// <returns></returns>
    private IEnumerator WaitChangeDiaNum ( )
    {
        yield return new WaitForSeconds ( 0.8f );
        giftGetDiamondTweenPos.gameObject.SetActive ( false );
        //通知 DataCenter 改变钻石数
        GameData.Instance.DiamondAllNum += giftDiamondNum;
        //是否需要计时器
        GameData.Instance.IsNeedCaltime = true;
        //设置相关状态
        isCanGetGift = false;
        tanHaoSp.gameObject.SetActive ( false );
    }
    #endregion

    #region 数据变化回调方法
    /// <summary>
    /// 数据变化 更新数据
    /// </summary>
    /// <param name="type"></param>
    public void GameDataChangeRespond ( GameDataType type )
    {
        // None is the refresh-all value, so the diamond count updates on it as well.
        if ( type == GameDataType.Diamond || type == GameDataType.None )
        {
            diamondNumLabel.text = string.Empty + GameData.Instance.DiamondAllNum;
        }
    }

    public void HandleCallBackEvent ( CallBackType type, string info )
    {
    }
    #endregion
}
