/*
 * Runs the in-game HUD: score, best score and diamond labels, the pause panel, and a drag button
 * that starts or resumes play. Score changes come from PlayerCollisionManager's ScoreChangeEvent
 * into ScoreChangeHandle. Line and collision bonuses first show a floating "+N" and are added to
 * scoreNum only after a coroutine delay; other types are added at once. GameData's change event
 * refreshes the diamond and best-score labels. On the first activation Unity runs OnEnable before
 * Start, so OnEnable hides the drag button and Start may then show it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 游戏内 面板
/// </summary>
public class InGamePanel : MonoBehaviour
{
    /// <summary>
    /// 暂停界面
    /// </summary>
    public Transform popPausePanelTrans;
    /// <summary>
    /// 钻石数量
    /// </summary>
    public UILabel diamondNumLabel;
    /// <summary>
    /// 拖到游戏操作
    /// </summary>
    public UIButton dragToGameBtn;
    /// <summary>
    /// 得分
    /// </summary>
    public UILabel scoreLabel;
    /// <summary>
    /// 最高记录
    /// </summary>
    public UILabel bestScoreLabel;
    /// <summary>
    /// 额外加分
    /// </summary>
    public UILabel extraScoreLabel;
    /// <summary>
    /// 加分移动
    /// </summary>
    public TweenPosition tweenPos_ExtraScore;
    /// <summary>
    /// 加分缩放
    /// </summary>
    public TweenScale tweenScale_ExtraScore;
    /// <summary>
    /// 碰撞加分值
    /// </summary>
    public UILabel extra_CollsionLabel;
    /// <summary>
    /// 碰撞加分移动
    /// </summary>
    public TweenPosition tweenPos_Extra_Collsion;
    /// <summary>
    /// 分数值 改变
    /// </summary>
    private int scoreNum;

    /// <summary>
    /// 是否是第一次玩
    /// </summary>
    private int firstPlayGame;

    // Start is called before the first frame update
    void Start ( )
    {
        // NGUI's UIEventListener.Get returns the listener on the button object, adding one if
        // needed, so drag events on it reach OnDrag.
        UIEventListener uie = UIEventListener.Get ( dragToGameBtn.gameObject );
        uie.onDrag += OnDrag;
        //监听数据变化
        GameData.Instance.GameDataChangeEvent += GameDataChangeRespond;
        //回调
        GameDataChangeRespond ( GameDataType.None );
        //是否是第一次 玩
        firstPlayGame = GameData.Instance.IsFirstPlayGame;
        // Start runs after the first OnEnable has hidden the button, so only a first-time player
        // gets the button back here.
        if ( firstPlayGame == 0 )
        {
            dragToGameBtn.gameObject.SetActive ( true );
        }
    }

    // Update is called once per frame
    void Update ( )
    {

    }

    /// <summary>
    /// scoreNum is read from the collision manager's score on each enable, so the label continues
    /// from the manager's value.
    /// </summary>
    private void OnEnable ( )
    {
        //初始化归0
        scoreNum = PlayerCollisionManager.Instance.Score;
        scoreLabel.text = scoreNum.ToString ( );
        //监听 得分改变
        PlayerCollisionManager.Instance.ScoreChangeEvent += ScoreChangeHandle;

        //初始化隐藏
        popPausePanelTrans.gameObject.SetActive ( false );
        // Hidden on every enable; after this only Start on a first play or OnClickGoOnBtn shows it
        // again.
        dragToGameBtn.gameObject.SetActive ( false );
    }

    /// <summary>
    /// 没有激活时
    /// </summary>
    private void OnDisable ( )
    {
        // Pairs with the subscription in OnEnable. Without it, each re-enable would add another
        // handler, and a single score change would be added to scoreNum once per handler.
        PlayerCollisionManager.Instance.ScoreChangeEvent -= ScoreChangeHandle;
    }

    #region 按钮功能
    /// <summary>
    /// 点击了暂停按钮
    /// </summary>
    public void OnClickPauseBtn ( )
    {
        AudioManager.Instance.playSoundEffect ( SoundEffects.ClickBtn );
        // Pausing means three things together: the Pause state, gravity off, and zero speed.
        GameController.Instance.GameState = ( int ) GameEnumData.GameState.Pause;
        //人物停止
        PlayerController.Instance.ControllerGravity ( false );
        PlayerController.Instance.ZeroSpeed ( );
        popPausePanelTrans.gameObject.SetActive ( true );
    }

    /// <summary>
    /// 点击了返回按钮
    /// </summary>
    public void OnClickReturnMainPanel ( )
    {
        AudioManager.Instance.playSoundEffect ( SoundEffects.ClickBtn );
        //隐藏自己
        LoadSceneManager.Instance.LoadSceneDirect ( 1 );
        LoadSceneManager.Instance.LoadEasyScene ( 1,"CommonPanel" );
        //隐藏横幅广告
        GameBridge.Instance.OnClickHideBanner ( );
    }

    /// <summary>
    /// 点击 继续 重玩
    /// </summary>
    public void OnClickGoOnBtn ( )
    {
        AudioManager.Instance.playSoundEffect ( SoundEffects.ClickBtn );
        popPausePanelTrans.gameObject.SetActive ( false );
        // The game stays in Pause after this; play resumes only when the player drags the button
        // and OnDrag runs.
        dragToGameBtn.gameObject.SetActive ( true );
    }

    /// <summary>
    /// 点击重来
    /// </summary>
    public void OnClickRestart ( )
    {
        AudioManager.Instance.playSoundEffect ( SoundEffects.ClickBtn );

        GameController.Instance.ChangeMaterial ( true );
        // StartEffectController.Start reads this flag when scene 1 loads. It then goes straight
        // into the black fade without the door, and clears the flag.
        GameData.Instance.isRestart = true;
        UIManager.Instance.ShowHidePanel ( "InGamePanel", false, 3 );
        LoadSceneManager.Instance.LoadEasyScene ( 1, string.Empty );
    }


    public void OnDrag ( GameObject btn, Vector2 delta )
    {
        //新手引导 暂时不
        if ( firstPlayGame == 0 )
        {
            // On the first play, the first drag only records that the intro has been seen and
            // hides the button. The game state is not changed here.
            firstPlayGame = 1;
            GameData.Instance.IsFirstPlayGame = 1;
        }
        else
        {
            //进行中的状态
            GameController.Instance.GameState = ( int ) GameEnumData.GameState.Playing;
            PlayerController.Instance.ReviveAddSpeed ( );
            PlayerController.Instance.ControllerGravity ( true );
        }
        dragToGameBtn.gameObject.SetActive ( false );
    }
    #endregion

    #region 得分系统
    /// <summary>
    /// 得分改变回调
    /// </summary>
    /// <param name="type"></param>
    /// <param name="addScore"></param>
    public void ScoreChangeHandle ( UpdateScoreType type, int addScore )
    {
        // Example: with a score of 10, a ScoreLine bonus of 5 shows "+5" and plays the sound, and
        // the label reads 15 after 0.6 s. A CollsionScore bonus waits 0.4 s and plays no sound.
        // Any other type is added at once.
        if ( type == UpdateScoreType.ScoreLine )
        {
            AudioManager.Instance.playSoundEffect ( SoundEffects.GetExtrolScore );
            UpdateScoreLineScore ( addScore );
        }
        else if ( type == UpdateScoreType.CollsionScore )
        {
            UpdateCollsionScore ( addScore );
        }
        else
        {
            //直接跳出
            scoreNum += addScore;
            scoreLabel.text = string.Empty + scoreNum;
        }
    }

    /// <summary>
    /// 处理加分情况
    /// </summary>
    /// <param name="num"></param>
    private void UpdateScoreLineScore ( int num )
    {
        extraScoreLabel.gameObject.SetActive ( true );
        extraScoreLabel.text = "+" + num;
        // The tweens are reset before playing, so a new bonus restarts the animation from its
        // start.
        tweenPos_ExtraScore.ResetToBeginning ( );
        tweenPos_ExtraScore.PlayForward ( );

        tweenScale_ExtraScore.ResetToBeginning ( );
        tweenScale_ExtraScore.PlayForward ( );
        //实际加分
        StartCoroutine ( WaitUpdateScore ( num ) );
    }

    /// <summary>
    /// 碰撞加分
    /// </summary>
    /// <param name="num"></param>
    private void UpdateCollsionScore ( int num )
    {
        extra_CollsionLabel.gameObject.SetActive ( true );
        extra_CollsionLabel.text = "+" + num;
        tweenPos_Extra_Collsion.ResetToBeginning ( );
        tweenPos_Extra_Collsion.PlayForward ( );
        StartCoroutine ( WaitUpdateCollsionScore ( num ) );
    }

    /// <summary>
    /// 等到 播完 加分动画
    /// </summary>
    /// <param name="addScore"></param>
    /// <returns></returns>
    private IEnumerator WaitUpdateScore ( int addScore )
    {
        // Each bonus runs its own coroutine, so overlapping bonuses each add their own amount. If
        // the panel is deactivated during the wait, Unity stops the coroutine and the amount is
        // never added. The next OnEnable then re-reads the score from the manager.
        yield return new WaitForSeconds ( 0.6f );
        tweenPos_ExtraScore.gameObject.SetActive ( false );
        scoreNum += addScore;
        scoreLabel.text = string.Empty + scoreNum;
    }

    /// <summary>
    /// 碰撞 加分动画
    /// </summary>
    /// <param name="addScore"></param>
    /// <returns></returns>
    private IEnumerator WaitUpdateCollsionScore ( int addScore )
    {
        yield return new WaitForSeconds ( 0.4f );
        tweenPos_Extra_Collsion.gameObject.SetActive ( false );
        scoreNum += addScore;
        scoreLabel.text = string.Empty + scoreNum;
    }
    #endregion

    #region 数据变化回调方法
    /// <summary>
    /// 数据变化 更新数据
    /// </summary>
    /// <param name="type"></param>
    public void GameDataChangeRespond ( GameDataType type )
    {
        // None refreshes both labels and is the call Start uses to fill them at first. Any type
        // other than the three listed is ignored.
        if ( type == GameDataType.None )
        {
            diamondNumLabel.text = string.Empty + GameData.Instance.DiamondAllNum;
            bestScoreLabel.text = string.Empty + GameData.Instance.BestScore;
        }
        else if ( type == GameDataType.Diamond )
        {
            diamondNumLabel.text = string.Empty + GameData.Instance.DiamondAllNum;
        }
        else if ( type == GameDataType.BestScore )
        {
            bestScoreLabel.text = string.Empty + GameData.Instance.BestScore;
        }
    }
    #endregion
}
