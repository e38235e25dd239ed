/*
 * Drives the start scene: best-score text meshes, a touch-driven camera pivot, skin model swaps,
 * and the door-and-black-fade move into play. The singleton is set in Awake. Start loads the
 * selected skin and then takes one of two paths. With GameData.isRestart set, it goes straight to
 * BlackEffectPlayforward; otherwise it shows objArray. A StartGame event with Id 1 fires the door
 * trigger. After 0.8 s, WaitActiveGravity turns on gravity and the fall, then starts the fade.
 * WaitFade then fades out, switches the music and shows InGamePanel. Tweens use DOTween.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 开门动画
/// </summary>
public class StartEffectController : MonoBehaviour
{

    /// <summary>
    /// 单例
    /// </summary>
    private static StartEffectController instance;
    /// <summary>
    /// 开门动画器
    /// </summary>
    public Animator doorAnimator;
    /// <summary>
    /// 当前开始出现的目标
    /// </summary>
    public GameObject [ ] objArray;
    /// <summary>
    /// 黑色特效图
    /// </summary>
    public Transform changeBlackEffect;
    /// <summary>
    /// 游戏劵轴遮罩
    /// </summary>
    public Transform ingameCameraMask;
    /// <summary>
    /// 相机选择中心点
    /// </summary>
    public Transform rotateTrans;
    /// <summary>
    /// 人物模型父物体
    /// </summary>
    public Transform playerModelParent;
    /// <summary>
    /// 当前人物模型
    /// </summary>
    public Transform currentPlayerModel;
    /// <summary>
    /// 出生点
    /// </summary>
    public Transform bornTrans;
    /// <summary>
    /// 正常位置
    /// </summary>
    public Transform commonPos;
    /// <summary>
    /// 获取最高分 的字符串
    /// </summary>
    public List<TextMesh> scoreTextMeshList;

    /// <summary>
    /// 淡入淡出时长
    /// </summary>
    public float fadeTime = 2.0f;
    /// <summary>
    /// 转动的极限角度
    /// </summary>
    public float rotateRange = 45f;
    /// <summary>
    /// 旋转灵敏度,赋值为1 最佳
    /// </summary>
    public float rotateSensity = 1f;

    /// <summary>
    /// 唯一实例
    /// </summary>
    public static StartEffectController Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// 唯一
    /// </summary>
    private void Awake ( )
    {
        // Each Awake overwrites the field, so the instance that wakes last is the one returned.
        instance = this;
    }

    /// <summary>
    /// InitPlayerRole runs before the restart branch, so the right model is in place before gravity
    /// and the fade start.
    /// </summary>
    void Start ( )
    {
        //初始化最高得分 文字
        InitMaxScore ( );
        //初始化数据
        rotateTrans.rotation = Quaternion.identity;
        //加载 皮肤 模型
        InitPlayerRole ( );
        //是否重新开始
        if ( GameData.Instance.isRestart )
        {
            //恢复正常
            PlayerController.Instance.transform.rotation = Quaternion.identity;
            PlayerController.Instance.ControllerGravity ( true );
            //播放
            BlackEffectPlayforward ( );
            //设置不重开
            GameData.Instance.isRestart = false;
        }
        else
        {
            //否则 本来就显示
            ActiveObjArray ( true );
        }
        EventSender.Instance.StartGameEvent += StartGame;
    }

    /// <summary>
    /// 销毁
    /// </summary>
    private void OnDestroy ( )
    {
        // Removing the handler on destroy means that, if the sender outlives this scene, a later
        // StartGame does not call into a destroyed instance.
        EventSender.Instance.StartGameEvent -= StartGame;
    }

    #region 最高分 操作
    /// <summary>
    /// 初始化最高得分
    /// </summary>
    public void InitMaxScore ( )
    {
        string maxScore = GameData.Instance.BestScore.ToString ( );
        for ( int i = 0; i < scoreTextMeshList.Count; i++ )
        {
            scoreTextMeshList [ i ].text = maxScore;
            // The changes build up on each call. Calling the method twice scales each parent to
            // 0.81 and moves it -0.48 on x.
            scoreTextMeshList [ i ].transform.parent.localScale *= 0.9f;
            scoreTextMeshList [ i ].transform.parent.localPosition += Vector3.right * -0.24f;
        }
    }

    /// <summary>
    /// 显示隐藏最高得分文字
    /// </summary>
    /// <param name="boolValue"></param>
    public void ShowHideTextMeshList ( bool boolValue )
    {
        for ( int i = 0; i < scoreTextMeshList.Count; i++ )
        {
            scoreTextMeshList [ i ].transform.parent.gameObject.SetActive ( boolValue );
        }
    }
    #endregion

    #region 相机开始选择的操作
    /// <summary>
    /// 相机旋转控制
    /// </summary>
    /// <param name="offset"></param>
    public void CameraRotateController ( Vector3 offset )
    {
        if ( offset.x > 0 )
        {
            rotateTrans.Rotate ( Vector3.up * offset.x * rotateSensity );
            // eulerAngles.y is always in [0, 360). A positive overshoot lands between rotateRange
            // and 90 and is snapped back. Example with rotateRange 45: y 40 plus offset 10 gives
            // 50, which snaps to 45.
            if ( rotateTrans.rotation.eulerAngles.y >= rotateRange )
            {
                if ( rotateTrans.rotation.eulerAngles.y <= 90 )
                {
                    rotateTrans.rotation = Quaternion.Euler ( Vector3.up * rotateRange );
                }
            }
        }
        else if ( offset.x < 0 )
        {
            rotateTrans.Rotate ( Vector3.down * ( -offset.x ) * rotateSensity );
            // Left turns wrap toward 360. Example: y 320 (that is, -40) with offset -10 gives 310,
            // which is at or below 315 and at or above 180, so it snaps to Euler(0,-45,0). The 180
            // bound keeps positive angles out of this snap.
            if ( rotateTrans.rotation.eulerAngles.y <= 360 - rotateRange )
            {
                if ( rotateTrans.rotation.eulerAngles.y >= 180 )
                {
                    rotateTrans.rotation = Quaternion.Euler ( Vector3.down * rotateRange );
                }
            }
        }
    }

    /// <summary>
    /// 结束
    /// </summary>
    public void TouchOver ( )
    {
        // Releasing the touch tweens the pivot back to facing forward over 0.4 s.
        rotateTrans.DORotate ( Vector3.zero, 0.4f );
    }

    /// <summary>
    /// 开始触碰
    /// </summary>
    public void TouchBegin ( )
    {

    }
    #endregion

    #region 普通点击开始游戏
    private IEnumerator WaitOpenDoor ( )
    {
        yield return new WaitForSeconds ( 3f );
        PlayOpenDoorAni ( );
    }
    #endregion

    #region 暗入暗出 改变颜色操作
    /// <summary>
    /// 淡入淡出 动画
    /// </summary>
    /// <returns></returns>
    private IEnumerator WaitFade ( )
    {
        // Timeline with fadeTime 2, counted from BlackEffectPlayforward: at 0 the fade to opaque
        // starts. At 2 the fade out starts, music switches to the selected skin's track and
        // InGamePanel is shown. At 4 the black sprite is deactivated.
        yield return new WaitForSeconds ( fadeTime );
        changeBlackEffect.GetComponent<SpriteRenderer> ( ).DOFade ( 0, fadeTime );
        AudioManager.Instance.ChangeBGM ( GameData.Instance.Skin_SelectedID, true );
        UIManager.Instance.ShowHidePanel ( "InGamePanel", true, 3 );
        yield return new WaitForSeconds ( fadeTime );
        changeBlackEffect.gameObject.SetActive ( false );
    }

    /// <summary>
    /// 等待0.8s再开启 重力
    /// </summary>
    /// <returns></returns>
    private IEnumerator WaitActiveGravity ( )
    {
        // From a StartGame click, the fall and the black fade start 0.8 s after the door trigger.
        yield return new WaitForSeconds ( 0.8f );
        PlayerController.Instance.ControllerGravity ( true );
        PlayerController.Instance.GetComponent<PlayerAnimatorController> ( ).PlayFallHole ( );
        BlackEffectPlayforward ( );
    }

    /// <summary>
    /// 开始游戏
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="args"></param>
    public void StartGame ( object obj, EventArgs args )
    {
        MyEventArgs myEvenrArgs = args as MyEventArgs;
        // args must be a MyEventArgs, because a null cast result would throw on .Id. Only Id 1,
        // the value GameMainPanel sends, starts the sequence.
        if ( myEvenrArgs.Id == 1 )
        {
            PlayOpenDoorAni ( );
            // This stops coroutines on PlayerAnimatorController only. WaitActiveGravity runs on
            // this component and keeps going.
            PlayerController.Instance.GetComponent<PlayerAnimatorController> ( ).StopAllCroutine ( );
        }
    }
    #endregion

    #region 激活皮肤时移动摄像机
    /// <summary>
    /// 打开商店的时候 摄像头向上显示
    /// </summary>
    public void OpenSkinPanelUpDownCamera ( bool value )
    {
        if ( value )
        {
            // The pivot moves to local y 0.3 while the skin panel is open and back to 0.6877 on
            // close, each over 0.2 s.
            rotateTrans.DOLocalMoveY ( 0.3f, 0.2f );
        }
        else
        {
            rotateTrans.DOLocalMoveY ( 0.6877f, 0.2f );
        }
    }
    #endregion

    #region 切换模型
    /// <summary>
    /// 切换 皮肤
    /// </summary>
    /// <param name="playerName"></param>
    public void ChangePlayer ( string playerName )
    {
        //判空
        Transform willChangMode = StringManager.FindChildByName ( playerModelParent, playerName );
        // If no model with that name exists under playerModelParent, the method logs and returns,
        // leaving the current model unchanged.
        if ( willChangMode == null )
        {
            Debug.Log ( "找不到模型1:" + playerName );
            willChangMode = StringManager.FindChildByName ( PlayerController.Instance.transform, playerName );
            Debug.Log ( "找不到模型2:" + playerName );
            return;
        }

        Transform player = PlayerController.Instance.transform;
        // A null current model, as after InitPlayerRole, takes the instant attach. Otherwise the
        // swap uses the fall-and-door animation.
        if ( currentPlayerModel == null )
        {
            willChangMode.parent = player;
            willChangMode.localPosition = Vector3.zero;
            willChangMode.localScale = Vector3.one;
            willChangMode.localRotation = Quaternion.identity;
            currentPlayerModel = willChangMode;
            currentPlayerModel.gameObject.SetActive ( true );
            PlayerAnimatorController playerAni = player.GetComponent<PlayerAnimatorController> ( );
            playerAni.ChangeAvata ( currentPlayerModel.GetComponent<Animator> ( ).avatar );
            playerAni.PlayPlayerIdle ( );
        }
        else
        {
            //做掉下地洞的动画
            PlayFallHoleAni ( willChangMode );
        }
    }

    /// <summary>
    /// 播放 掉下地洞的动画
    /// </summary>
    /// <param name="willChangeTrans"></param>
    private void PlayFallHoleAni ( Transform willChangeTrans )
    {
        PlayerAnimatorController parentAnimatorController = PlayerController.Instance.GetComponent<PlayerAnimatorController> ( );
        parentAnimatorController.PlayFallHole ( );
        doorAnimator.SetTrigger ( "chngeSkinOpen" );
        StartCoroutine ( WaitChangePlayerModerParent ( willChangeTrans, parentAnimatorController ) );
    }

    /// <summary>
    /// 等待改变模型
    /// </summary>
    /// <param name="trans"></param>
    /// <param name="aniController"></param>
    /// <returns></returns>
    private IEnumerator WaitChangePlayerModerParent ( Transform trans, PlayerAnimatorController aniController )
    {
        // Timeline: at 0.2 s the old model slides 2 units down and returns to playerModelParent.
        // The player jumps to bornTrans and gets the new model. At 0.5 s the old model is hidden
        // and the door closes; at 0.7 s the player idles. currentPlayerModel still points at the
        // old model until 0.5 s.
        yield return new WaitForSeconds ( 0.2f );
        currentPlayerModel.DOMove ( currentPlayerModel.position + Vector3.up * -2, 0.3f );
        currentPlayerModel.parent = playerModelParent;

        aniController.transform.position = bornTrans.position;

        // The model is re-parented first, so the zero, one and identity values below are relative
        // to the player.
        trans.parent = aniController.transform;
        trans.gameObject.SetActive ( true );
        trans.localPosition = Vector3.zero;
        trans.localScale = Vector3.one;
        trans.localRotation = Quaternion.identity;
        aniController.ChangeAvata ( trans.GetComponent<Animator> ( ).avatar );
        aniController.PlayChange ( );

        aniController.transform.DOLocalMove ( commonPos.position, 0.6f );

        yield return new WaitForSeconds ( 0.3f );
        currentPlayerModel.gameObject.SetActive ( false );
        currentPlayerModel = trans;

        //改变动画状态
        doorAnimator.SetTrigger ( "CloseDoor" );
        yield return new WaitForSeconds ( 0.2f );
        aniController.PlayIdle1 ( );
    }

    /// <summary>
    /// 初始化 人物模型
    /// </summary>
    private void InitPlayerRole ( )
    {
        int roleId = GameData.Instance.Skin_SelectedID;
        if ( roleId == 0 )
        {
            PlayerController.Instance.GetComponent<PlayerAnimatorController> ( ).PlayPlayerIdle ( );
        }
        else
        {
            // The default model goes back under playerModelParent, hidden. Clearing
            // currentPlayerModel makes ChangePlayer take its instant path instead of the fall
            // animation.
            currentPlayerModel.parent = playerModelParent;
            currentPlayerModel.gameObject.SetActive ( false );
            currentPlayerModel = null;

            //读取 模型
            //直接换皮肤
            SkinData skinData = DataManager.m_SkinDataManager.GetData ( 1, roleId );
            if ( skinData != null )
            {
                string playerName = skinData.PrefabName;
                ChangePlayer ( playerName );
            }
            else
            {
                Debug.LogError ( "shuju youwu " );
            }
        }
    }
    #endregion

    #region 渐现渐隐操作
    /// <summary>
    /// 前缘的淡入淡出
    /// </summary>
    public void BlackEffectPlayforward ( )
    {
        changeBlackEffect.gameObject.SetActive ( true );
        // The restart path and the door path both end here. The sprite fades to opaque over
        // fadeTime while the road and materials are set up behind it.
        changeBlackEffect.GetComponent<SpriteRenderer> ( ).DOFade ( 1, fadeTime );
        ShowHideTextMeshList ( false );
        ingameCameraMask.gameObject.SetActive ( true );
        GeneratePath.Instance.InitGenerateRoad ( );
        GameController.Instance.ChangeMaterial ( true );
        StartCoroutine ( WaitFade ( ) );
    }

    /// <summary>
    /// 单独 黑色 淡入淡出
    /// </summary>
    public void BlackEffectPlayforwardAlone ( )
    {
        // Fades to black only. WaitFade is not started, so the sprite stays active and opaque.
        changeBlackEffect.gameObject.SetActive ( true );
        changeBlackEffect.GetComponent<SpriteRenderer> ( ).DOFade ( 1, fadeTime );
    }
    
    /// <summary>
    /// 播放 开门动画
    /// </summary>
    public void PlayOpenDoorAni ( )
    {
        doorAnimator.SetTrigger ( "OpenDoor" );
        StartCoroutine ( WaitActiveGravity ( ) );
    }
    #endregion

    /// <summary>
    /// 切换 当前激活view 状态
    /// </summary>
    public void ChangeSomeActiveState ( )
    {
        ActiveObjArray ( false );
    }

    /// <summary>
    /// 设置状态
    /// </summary>
    /// <param name="boolValue"></param>
    private void ActiveObjArray ( bool boolValue )
    {
        // Every object in objArray and the light/camera/fog setting get the same flag. On a
        // restart, Start skips the call with true.
        for ( int i = 0; i < objArray.Length; i++ )
        {
            objArray [ i ].SetActive ( boolValue );
        }
        GameController.Instance.ChangeLightCameraFog ( boolValue );
    }
}
