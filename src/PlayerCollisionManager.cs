/*
 * Turns the player's physics contacts and trigger volumes into game actions, keeping the run's
 * score and statistics along the way. Each collision or trigger is dispatched by its tag to
 * PlayerController, the animator, audio and camera calls. Road-section triggers carry RoadItem
 * group and section numbers, which decide when GeneratePath builds the next road group and
 * destroys the previous one. Every score addition goes through UpdateScore, which raises
 * ScoreChangeEvent. The component caches the game state from GameController's GameStateEvent
 * (subscribed in Start), and every physics callback returns early while that cached state is
 * Death; a later Death-to-Running change triggers the revive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//gameController上获取玩家完成赛道分数
public class PlayerCollisionManager : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake with no duplicate check, so Instance returns the component that woke last.
	/// </summary>
	private static PlayerCollisionManager instance;
	public static PlayerCollisionManager Instance{
		get{ return instance;}
	}

	/// <summary>
	/// These three references are cached in Start, so they are null until Start has run.
	/// </summary>
	private PlayerController playerController;
	private PlayerAnimatorController playerAnimator;
	private AudioManager audioInstance;

	/// <summary>
	/// Road count of the group being left; DestroySomeRoad receives it when the player crosses into
	/// a new group.
	/// </summary>
	private int groupRoadNum = 0;//赛道已经加载的数量
	private int groupIndex = 1;//当前所处的groupIndex
	private int numIndex = 1;//当前赛道所处的numIndex
	/// <summary>
	/// Remembers the tunnel group that already requested generation, so each tunnel group generates
	/// the next group at most once.
	/// </summary>
	private int groupIndexOfTunnelGenerate = 1;//触发tunnel驱动下一批赛道的groupIndex
	private RoadType roadType;//触碰的赛道类型
	/// <summary>
	/// After a group change, generation waits until a section with numIndex of at least this value
	/// is passed.
	/// </summary>
	private int generateRoadIndexMin = 10;//需要生产新赛道的最小值
	/// <summary>
	/// A group change is accepted only once the previous numIndex has reached this value.
	/// </summary>
	private int destroyPathIndexMin = 2;//开始删除路面的最小值
	/// <summary>
	/// Set true on a group change and cleared when that group's generation runs, so generation
	/// happens once per group.
	/// </summary>
	private bool isNeedCheckGenerate = false;//推动方式是

	/// <summary>
	/// Road last scored by JudgeIsInScoreLine; further contacts with the same road transform score
	/// nothing.
	/// </summary>
	private Transform currentCollisionRoadTrans;

	//处理添加速度模块
	private int groupAddSpeedNum = 1;//每组增加速度模块的可激活次数
	private int crossGroupNum = 0;//跨越比他多的组数
	/// <summary>
	/// Used as a modulo divisor in JudgeToAddSpeed, so it must be non-zero.
	/// </summary>
	public int fixCrossGroupAddSpeedNum = 2;//有两关没有吃到速度就变速

	//相关变量控制
	private bool isJumped = false;
	/// <summary>
	/// Taken from PathSign and TunnelDestroy exits; a fall revive places the player reviveHeight
	/// units above it.
	/// </summary>
	private Vector3 recordPosForRevive;
	public float reviveHeight = 10;

	/// <summary>
	/// True while the tunnel cinematic camera is active, so a fall revive can switch back to the
	/// common camera.
	/// </summary>
	private bool tunnelTriggerBool = false;

	//计时时间
	private int gameState;//当前游戏状态
	/// <summary>
	/// Holds 1 for a fall (Death tag) and 2 for an obstacle hit.
	/// </summary>
	private int deathType;//游戏是否已经死亡

	//游戏加分统计板
	private int score = 0;      //游戏分数
	private int diamondNum = 0; //游戏钻石数量
	private float popAllTime = 0;//弹跳时间
    private float gameTime = 0;	//游戏时间
    private int gameDistance = 0;   //游戏路程
    private int skipNum = 0;//总计空跳次数
    private int skipWaterBallNum = 0;//吃到灌木次数
    private int passTunnelNum = 0;//穿洞次数
    private int passObstacleNum = 0;//穿障碍物次数
    private int continueScoreLine = 0;//吃掉最大双倍次数
    /// <summary>
    /// Non-zero only while WaitRevive is in its 2 s wait, holding that revive type.
    /// </summary>
    private int reviveWaitType = 0;//暂停时被停下的复活等待

    //计分方式
	public float scoreLineOffset = 0.2f;
	/// <summary>
	/// With the defaults, 25 points every 0.1 s gives 250 points per second of running.
	/// </summary>
	public int baseScore = 25;//每秒的基础加分
	public float baseScoreTimeInterval = 0.1f;//给x秒设置一次延时

	/// <summary>
	/// The streak doubles this: consecutive score-line hits give 500, 1000, 2000 and so on.
	/// </summary>
	public int scoreLineBase = 500;//吃到分数线的加分基础分数
    public int noScoreLine = 150;//没有吃到分数线，只是覆盖层的得分
    public float popScorePara = 1.5f;//吃定点各一秒，每秒累计额外得分（必须经过最好得分处弹2次）

	/// <summary>
	/// Evaluates to 0.06 seconds.
	/// </summary>
	private float constPopTimeInterval= 6 * 0.01f;//吃定点的时间计分精度是0.01秒的提高100倍
	private float minTimer;//吃定点最小计时器
	private float popTimer;//吃定点计时器

	private bool isRevive = false;//是否复活过

	private bool isCanTimePopTime = false;

	/// <summary>
	/// Cleared on the first road contact and restored on leaving the road or a PassOver volume, so
	/// one landing is handled at a time.
	/// </summary>
	private bool isCanRoadCollision= true;

	//连续分数相关
	private bool isContinueScoreLine = false;
	public event ScoreChangeHandle ScoreChangeEvent;//洞改变触发分数
	/// <summary>
	/// UpdateScore calls handlers with the score type and the amount just added, which may be 0.
	/// </summary>
	public delegate void ScoreChangeHandle(UpdateScoreType type,int scoreAdd);
	public int Score{
		get{ return score;}
		// Setting Score directly raises no ScoreChangeEvent.
		set{ score = value; }
	}
	public int GroupIndex{
		get{ return groupIndex; }
	}
	public bool IsContinueScoreLine{
		get{
			return isContinueScoreLine;
		}
		// A true-to-false change stores the streak if it beats the best, resets the counter and
		// hides the line. A false-to-true change shows it. Every set to true, even true-to-true,
		// awards scoreLineBase times 2 to the power of the current count, then increments that
		// count.
		set{
			//连续分数初始化
			if (isContinueScoreLine && !value) {
				if (continueScoreLineNum > continueScoreLine) {
					continueScoreLine = continueScoreLineNum;
				}
				continueScoreLineNum = 0;
				GeneratePath.Instance.HideOrShowScoreLine (false);
			} else if (!isContinueScoreLine && value) {
				GeneratePath.Instance.HideOrShowScoreLine (true);
			}
			isContinueScoreLine = value; //连续赛道或者正常赛道

			//判断分数模块增加
			if (IsContinueScoreLine) {
				UpdateScore (UpdateScoreType.ScoreLine, scoreLineBase * (int)Mathf.Pow(2,continueScoreLineNum));
				continueScoreLineNum++;
			}
		}
	}

	/// <summary>
	/// Length of the current score-line streak; it is also the exponent for the next award.
	/// </summary>
	private int continueScoreLineNum = 0;//连续分数线触发计数

	void Awake()
	{
		instance = this;
	}

	void Start(){
		audioInstance = AudioManager.Instance;//声音管理插件
		playerController = PlayerController.Instance;
		playerAnimator = GetComponent<PlayerAnimatorController> ();
		// Reset here so generation waits for the first group change.
		isNeedCheckGenerate = false;//每一大组的判断值刷新

		//注册初始化模块
		GameController.Instance.GameStateEvent += HandleGameStateChangeEvent;
	}

	void Update () {
	}

	//随机方法随机播放音效
	bool GetRandomBool(){
		// The int overload excludes the upper bound, so the value is 0 or 1, each with even
		// chance.
		int randomValue = Random.Range (0, 2);
		if (randomValue == 0) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Runs for every physics contact; bounce feedback is handled first, and road logic only after
	/// the isCanRoadCollision gate.
	/// </summary>
	void OnCollisionEnter(Collision collision){
		if (gameState == (int)GameStateType.Death) {
			return;
		}
		Transform collisiontrans = collision.transform;
		string tag = collisiontrans.tag;

		//处理轨迹模块
		if (tag == "Pop") {
			// Pop and WaterBall bounce effects come before the gate, so they play on every
			// contact, including repeated ones.
			playerController.PopSpeedTool (true);//处理速度计算
			playerAnimator.PlayJumpAni ();//玩家跳跃动画
			audioInstance.playSoundEffect (SoundEffects.Pop_OnFlat);
			StartCoroutine(WaitPlaySound());
		}

        //弹到水球播音效
        if (tag == "WaterBall")
        {
            playerController.PopSpeedTool(true);//处理速度计算
		    playerAnimator.PlayJumpAni ();//玩家跳跃动画
		    audioInstance.playSoundEffect(SoundEffects.Pop_WaterBall);
		    StartCoroutine(WaitPlaySound());
        }

		//碰撞模块
		if (!isCanRoadCollision) {
			return;
		}
		switch (tag) {
		case "URoad":
			playerController.SetDampState (true);
			PlayfallOffAni ();
			playerController.SetCurrentCollisionTrans (collisiontrans);
			playerController.SetRoadType (RoadType.URoad);
			// roadType must be set before JudgeIsInScoreLine, which checks for URoad to test the
			// second score line.
			roadType = RoadType.URoad;
			playerController.OnRoadFirst ();
			playerController.SetState (1);
			playerController.SetIsNeedCheckPos (true);
			isCanRoadCollision = false;
			JudgeIsInScoreLine (collisiontrans);
			break;
		case "FlatRoad":
			playerAnimator.PlayCollsionEffect ();
			PlayfallOffAni ();
			playerController.SetCurrentCollisionTrans (collisiontrans);
			playerController.SetRoadType (RoadType.FlatRoad);
            roadType = RoadType.FlatRoad;
			playerController.OnRoadFirst ();
			playerController.SetState (1);
			isCanRoadCollision = false;
			JudgeIsInScoreLine (collisiontrans);

			//停止触碰到赛道侧滑速度
			RoadItem roaditem = collisiontrans.GetComponent<RoadItem> ();
			// A sideways-moving road has its movement coroutines stopped so it no longer slides
			// under the player.
			if (roaditem != null && roaditem.isCanMoveLeftRight) {
				roaditem.StopAllCoroutines ();
			}

			break;
		case "WaterBall":
			playerAnimator.PlayCollsionEffect ();
			playerController.SetCurrentCollisionTrans (collisiontrans);
			playerController.SetRoadType (RoadType.WaterBall);
            roadType = RoadType.WaterBall;
			playerController.OnRoadFirst ();
			playerController.SetState (1);
			isCanRoadCollision = false;
			JudgeIsInScoreLine (collisiontrans);
			break;
		// Unlike the other road cases, this one does not clear isCanRoadCollision; OnTunnelCenter
		// clears it later.
		case "TunnelRoad"://隧道小节RoadType
			GameController.Instance.ChangeMaterial(false);
			playerAnimator.PlayCollsionEffect ();
			PlayfallOffAni ();
			playerController.SetCurrentCollisionTrans (collisiontrans);
			playerController.SetRoadType (RoadType.Tunnel);
            roadType = RoadType.Tunnel;
			playerController.OnRoadFirst ();
			playerController.SetState (1);
			playerController.SetIsNeedCheckPos (true);
			playerController.EnterTunnel (false);
            JudgeIsInScoreLine (collisiontrans);
            break;
		// Plays only the landing feedback; it sets no road type and awards no score.
		case "TunnelRoad_Flat"://隧道小节隧道中分离小节
			playerAnimator.PlayCollsionEffect ();
			PlayfallOffAni ();
			playerController.OnRoadFirst ();
			break;
		case "Death"://异常跳出赛道死亡
			HandleDeath(1);
			break;
		case "Obstacle":
			HandleDeath(2);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// WaterBall, FlatRoad and URoad exits reopen road collisions and reset the controller state. A
	/// WaterBall exit also counts a skip and restarts the pop timers.
	/// </summary>
	void OnCollisionExit(Collision collision){
		if (gameState == (int)GameStateType.Death) {
			return;
		}
		Transform collisiontrans = collision.transform;
		string tag = collisiontrans.tag;

		//碰撞模块
		switch (tag) {
		case "WaterBall":
			playerController.PassOverAdjustVelocity ();
			playerController.SetState (0);
			isCanRoadCollision = true;
			CleatTimersAndStartTimer ();
			break;
		case "FlatRoad":
			playerController.PassOverAdjustVelocity ();
			playerController.SetState (0);
			isCanRoadCollision = true;
			break;
		case "URoad":
			playerController.PassOverAdjustVelocity ();
			playerController.SetState (0);
			isCanRoadCollision = true;
			break;
		case "TunnelRoad_Flat":
			playerController.SetVelocityYToZero ();
			break;
		case "TunnelRoad":
			playerController.PassOverAdjustVelocity ();
			break;
		}
	}

	/// <summary>
	/// Reopens InputManager, which the ChangeCamera trigger switched off, and blocks road
	/// collisions for the tunnel passage.
	/// </summary>
	public void OnTunnelCenter(){
		isCanRoadCollision = false;
		InputManager.Instance.gameObject.SetActive (true);
		playerController.EnterTunnel (true);
	}

	/// <summary>
	/// Plays an extra sound 0.2 s after a bounce half the time; pause and death stop it along with
	/// all other coroutines.
	/// </summary>
	IEnumerator WaitPlaySound(){
        yield return new WaitForSeconds(0.2f);
		if (GetRandomBool ()) {
			audioInstance.playSoundEffect (SoundEffects.PopSkyPro);
		}
	}

	void OnTriggerEnter(Collider other){
		if (gameState == (int)GameStateType.Death) {
			return;
		}
		Transform otherTrans = other.transform;
		string tag = otherTrans.tag;
		switch (tag) {
		case "TunnelFlatOver"://隧道跳出点
			// The camera anchor is searched under the trigger's parent; if none is found, the
			// tunnel camera is not started and tunnelTriggerBool stays unchanged.
			Transform cineTrans = StringManager.FindChildByName(otherTrans.parent,StringManager.TunnelCameFollowTrans);//隧道中相机链接点
			if (cineTrans != null) {
				SetTunnelCameraFirst (cineTrans);
				tunnelTriggerBool = true;
			}
			AudioManager.Instance.playSoundEffect (SoundEffects.PopSkyPro);//解除隧道层播放音效
			GameController.Instance.ChangeTunnelFog(true);
			break;
		case "Death"://死亡点
			HandleDeath(1);
			break;
		case "AddSpeed":
			audioInstance.playSoundEffect (SoundEffects.GetAddSpeed);
			playerController.AddSpeedTool ();
			break;
		case "Diamond":
			// Removes the diamond object, then counts it for both the run and the stored total.
			Destroy (otherTrans.gameObject);//销毁钻石
			GetDiamond (); //吃到钻石
			break;
		case "Obstacle":
			HandleDeath (2);
			break;
		case "OverTunnelCamera":
			ChangeCommonCamera ();
			playerController.OutTunnel ();
			GameController.Instance.ChangeTunnelFog (false);
			break;
		case "Water":
			playerAnimator.PlaySwimEffect ();
			CameraManager.Instance.PlayCameraWaterAni ();
			audioInstance.playSoundEffect (SoundEffects.DropWater);
			break;
		case "ChangeBlack":
            transform.rotation = Quaternion.identity;
            playerAnimator.PlaySlideAni();
			CameraManager.Instance.ChangeTwoToCommonCamera ();
			break;
		case "Start":
			GameBridge.Instance.OnClickShowBanner ();
			playerController.AddStartSpeedFunc ();
			// Setting GameController's state starts the run, and the base-score coroutine is
			// started from the Running state in HandleGameStateChangeEvent.
			GameController.Instance.GameState = (int)GameStateType.Running;
			break;
		case "ChangeWhite":
			StartEffectController.Instance.ChangeSomeActiveState ();
			break;
		case "ChangeCamera":
			// Input stays off until OnTunnelCenter turns it back on.
			InputManager.Instance.gameObject.SetActive (false);
			playerController.IsCheckTunnelCenter = true;
			break;
		default:
			break;
		}
	}

	void OnTriggerExit(Collider collision){
		if (gameState == (int)GameStateType.Death) {
			return;
		}
		Transform collisiontrans = collision.transform;
		string tag = collisiontrans.tag;
		switch (tag) {
		// Leaving a PassOver volume ends the landing, like a road collision exit. Only parents
		// named as tunnel roads count a tunnel pass and re-enable camera effects.
		case "PassOver":
			playerController.SetDampState (false);
			playerController.SetState (0);
			isCanRoadCollision = true;
			if (collisiontrans.parent.name == StringManager.Tag_Road_TunnelRoad) {
				CameraManager.Instance.CameraEffectControl(true);
				passTunnelNum++;
			}
			CleatTimersAndStartTimer ();
			break;
		// PathSign volumes sit under a road piece, so the group data, death-plane height and
		// revive position all come from the parent.
		case "PathSign":
			RoadItem roadItem = null;
			roadItem = collisiontrans.parent.GetComponent<RoadItem> ();
			if (roadItem != null) {
				HandleUpdateGroupIndex (roadItem, false,null);
			}
			DeathFlatControl.Instance.ChangeDeathFlatHeight (collisiontrans.parent);
			recordPosForRevive = collisiontrans.parent.position;
			break;
		// Passes true so the tunnel branch of HandleUpdateGroupIndex may start generating the next
		// group.
		case "TunnelGenerate":
			roadItem = collisiontrans.parent.GetComponent<RoadItem> ();
			if (roadItem != null) {
				HandleUpdateGroupIndex (roadItem,true,collisiontrans);
			}
			break;
		case "TunnelDestroy":
			
			roadItem = collisiontrans.parent.GetComponent<RoadItem> ();
			if (roadItem != null) {
				HandleUpdateGroupIndex (roadItem, false, collisiontrans);
			}
			// Unlike PathSign, this uses the trigger's own transform for the death plane and the
			// revive position.
			DeathFlatControl.Instance.ChangeDeathFlatHeight (collisiontrans); //判断死亡平面
			recordPosForRevive = collisiontrans.position;
			break;
		case "TunnelFlatOver"://隧道跳出点
			break;
		case "Water":
			playerAnimator.StopSwimEffect ();
			break;
		default:
			break;
		}
	}


	/// <summary>
	/// Tracks the player's road group and section from the RoadItem just passed. collisiontrans is
	/// read only in the tunnel branch.
	/// </summary>
	void HandleUpdateGroupIndex(RoadItem item,bool tunnelGenerateTrigger,Transform collisiontrans){
		int groupIndexTem = item.groupIndex;
		int numIndexTem = item.numIndex;
		int groupRoadNumTem = item.groupRoadNum;
		RoadType type = item.roadType;

		//处理轨迹终于真相模块
		if (type == RoadType.WaterBall) {
			skipWaterBallNum++;
		}

		//处理隧道模块
		if (type == RoadType.Tunnel) {
			// Entering a new tunnel group destroys the previous group's roads, adopts the new
			// counts and places that tunnel's diamonds.
			if (groupIndexTem != groupIndex) {
				DestroySomeRoad (groupRoadNum);
				groupRoadNum = groupRoadNumTem;

				numIndex = numIndexTem;
				groupIndex = groupIndexTem;

				TunnelSetting setting = collisiontrans.parent.GetComponent<TunnelSetting> ();
				if (setting != null) {
					setting.SetDiamond ();
				}
			}
			if (tunnelGenerateTrigger && groupIndexOfTunnelGenerate != groupIndexTem) {
				GenerateGroupRoad ();
				groupIndexOfTunnelGenerate = groupIndexTem;
			}
			// This early return means tunnel sections change numIndex only when their group
			// changes.
			return;
		}

		//处理正常赛道条件模块
		if (groupIndexTem != groupIndex) {
			// Example: leaving group 3 at numIndex 5 for a group-4 item: 5 >= 2, so the speed
			// check runs, group 3's roads are destroyed and generation is armed. Had numIndex been
			// 1, the change would wait for a later sign.
			if (numIndex >= destroyPathIndexMin) {
				JudgeToAddSpeed ();
				DestroySomeRoad (groupRoadNum);
				groupRoadNum = groupRoadNumTem;
				groupIndex = groupIndexTem;
				isNeedCheckGenerate = true; //推动赛道生成
			}
		} else {
			// The first group has no count yet (0), so it is taken from the first sign passed.
			if (groupRoadNum <= 0) {
				groupRoadNum = groupRoadNumTem;
			}
			// Example: after entering group 4, passing its section 10 generates the next group
			// once.
			if (isNeedCheckGenerate && numIndexTem >= generateRoadIndexMin) {
				isNeedCheckGenerate = false;
				GenerateGroupRoad ();
			}
		}
		numIndex = numIndexTem;
	}

	//删除特定组的赛道
	void DestroySomeRoad(int num){
		GeneratePath.Instance.DestroySomeOfRoadList (num);
	}

	//生成一组赛道
	void GenerateGroupRoad(){
		// The current speed is passed to GenerateGroupPath.
		GeneratePath.Instance.GenerateGroupPath(playerController.speed);//groupIndex每次加1,每一次生成对应大赛道
	}

	void ChangeTunnelCamera(Transform tunneltrans){
	}

	void ChangeCommonCamera(){
		CameraManager.Instance.OverCinemachineCamera();
	}

	void SetTunnelCameraFirst(Transform trans){
		CameraManager.Instance.StartCinemachineTunnelCamera (trans);
	}

    #region 游戏加分模块
    //判断赛道类型  
    void JudgeIsInScoreLine(Transform collisionTrans){

		// Only a new road transform is evaluated; bounces on the same road neither extend nor
		// break the streak.
		if (collisionTrans != currentCollisionRoadTrans) {
			currentCollisionRoadTrans = collisionTrans;
			Transform scoreTrans = StringManager.FindChildByName(currentCollisionRoadTrans,StringManager.ScoreLineName);
			if (scoreTrans == null) {
				// A road with no score line ends the streak without awarding the 150 cover points.
				IsContinueScoreLine = false;
			} else if (Mathf.Abs (transform.position.x - scoreTrans.position.x) <= scoreLineOffset) {
				IsContinueScoreLine = true;
				transform.position = new Vector3 (scoreTrans.position.x, transform.position.y, transform.position.z);
				playerController.ControllerGravity (false);

			} else if (roadType == RoadType.URoad) {
				// U-roads carry a second line as the score line's first child, which this branch
				// needs to exist.
				if (Mathf.Abs (transform.position.x - scoreTrans.GetChild (0).position.x) <= scoreLineOffset) {
					IsContinueScoreLine = true;
					transform.position = new Vector3 (scoreTrans.GetChild (0).position.x, transform.position.y, transform.position.z);
					playerController.ControllerGravity (false);
				} else {
					IsContinueScoreLine = false;
					UpdateScore (UpdateScoreType.CollsionScore, noScoreLine);
				}
			} else {
				IsContinueScoreLine = false;
				UpdateScore (UpdateScoreType.CollsionScore, noScoreLine);
			}
		}
	}

	//处理速度开启模块（没2关没吃到速度模块增加播放速度）
	void JudgeToAddSpeed(){
		// With the default of 2, every second group change raises speed. groupAddSpeedNum starts
		// at 1, so the first two raises add 20% of speedStartValue. Raises with groupAddSpeedNum
		// of 4 and 5 add 10%, and later ones add 5%.
		crossGroupNum++;
		if (crossGroupNum % fixCrossGroupAddSpeedNum == 0) {
			groupAddSpeedNum++;
			if (groupAddSpeedNum <= 2) {
				playerController.ChangeSpeedValue (playerController.speedStartValue * 0.2f);
			} else if (groupAddSpeedNum <= 5) {
				playerController.ChangeSpeedValue (playerController.speedStartValue * 0.1f);
			} else {
				playerController.ChangeSpeedValue (playerController.speedStartValue * 0.05f);
			}
			playerController.UpdateSpeed (2);
		}
	}

	void GetDiamond(){
		diamondNum++;
		GameData.Instance.DiamondAllNum++;//总量统计
		audioInstance.playSoundEffect (SoundEffects.GetDiamond);
	}

	//合并到游戏数据显示
	void UpdateScore(UpdateScoreType type,int scoreTem){
		// The score is updated before handlers run, so they see the new total.
		score += scoreTem;
		if (ScoreChangeEvent != null) {
			ScoreChangeEvent (type,scoreTem);
		}
		switch (type){
		case UpdateScoreType.BaseScore:
			break;
		case UpdateScoreType.ScoreLine:
			break;
		case UpdateScoreType.CollsionScore:
			break;
		case UpdateScoreType.PopTimeScore:
			break;
		}
	}

	//每0.01秒计时
	void RunPopTimer(){
		// Each time minTimer reaches 0.06 s it resets and raises a zero-point PopTimeScore event.
		minTimer += Time.deltaTime;
		popTimer += minTimer;
		if (minTimer >=  constPopTimeInterval) {
			minTimer = 0;
			UpdateScore (UpdateScoreType.PopTimeScore,0);
		}
	}

    /// <summary>
    /// Called when the player leaves a water ball or a PassOver volume: counts one skip and
    /// restarts the pop timers from zero.
    /// </summary>
    void CleatTimersAndStartTimer(){
		skipNum ++;
		isCanTimePopTime = true;
		minTimer = 0;
		popTimer = 0;
	}

	void StopTimePopTime(){
		// Adds the current airborne time to the run total and raises a zero-point PopTimeScore
		// update.
		popAllTime += popTimer;
		isCanTimePopTime = false;
		UpdateScore (UpdateScoreType.PopTimeScore,0);
	}
    #endregion

    #region 时间和距离
    //给玩家加基础分数,基础分用累计的方式得到(每秒10个创建一次)
    void StartCroutineForGetBaseScore(){
		// Started each time the state becomes Running; Pause and Death end it through
		// StopAllCoroutines.
		StartCoroutine (WaitGetBaseScore());
	}

	void StopCroutineForGetBaseScore(){
		StopCoroutine (WaitGetBaseScore());
	}

	IEnumerator WaitGetBaseScore(){
		while (true) {
			yield return new WaitForSeconds (baseScoreTimeInterval);
			// gameTime grows only while this loop runs, so paused time is not counted.
			gameTime += baseScoreTimeInterval;
			UpdateScore (UpdateScoreType.BaseScore,baseScore);
		}
	}
    #endregion



    //玩家落地动画播放
    void PlayfallOffAni(){
		playerAnimator.PlayFallOffAni ();
		// Landing clears the jump flag.
		isJumped = false;
	}

	//处理游戏死亡
	void HandleDeath(int deathTypeTem){
		playerAnimator.StopSwimEffect ();

		// A fall detaches the camera from the player; an obstacle hit stops the player instead.
		if (deathTypeTem == 1) {
			audioInstance.playSoundEffect (SoundEffects.Death_Flat);
			CameraManager.Instance.SetCame_CommonFollow (null);
		} else {
			audioInstance.playSoundEffect (SoundEffects.Death_Obstacle);
			playerController.ZeroSpeed ();
		}

		deathType = deathTypeTem;
		CameraManager.Instance.CameraEffectControl (false);//关闭摄像机效果
		// Distance is the player's z position, truncated to an int.
		gameDistance = (int)transform.position.z;
		// The best streak passed on is the larger of the stored best and the streak still running.
		GameController.Instance.UpdateGameData (score, diamondNum, popAllTime, gameTime, gameDistance, skipNum,skipWaterBallNum,passTunnelNum,passObstacleNum,Mathf.Max (continueScoreLine, continueScoreLineNum),isRevive);//更新数据
		GameController.Instance.GameState = (int)GameStateType.Death;
		UIManager.Instance.ShowHidePanel ("RevivePanel", true, (int)ActionType.Scale);
	}

	void WaitChangeReviveState(int deathTypeTem){
		// The choice comes from the stored deathType field, not from the argument.
		if (deathType == 1) {
			HandleRevive (1);
		} else if (deathType == 2) {
			HandleRevive (2);
		}
	}

	IEnumerator WaitRevive(int reviveType){
		// Speed and gravity come back only after 2 s, so the player hangs while the camera
		// resettles; a pause in between stops the wait and the resume starts it again.
		reviveWaitType = reviveType;
		yield return new WaitForSeconds (2f);
		reviveWaitType = 0;
		playerController.ReviveAddSpeed ();
		playerController.ControllerGravity (true);
		// Only a fall revive turns camera effects back on and hands the camera the player's new
		// position.
		if (reviveType == 1) {
			CameraManager.Instance.CameraEffectControl (true);
			CameraManager.Instance.ReviveCommonCameraChange (false, transform.position);
		}
	}

	void HandleRevive(int reviveType){
		if (reviveType == 1) {
			// Fall revive: the player is placed reviveHeight units above the last recorded road
			// position, upright and at rest, and the camera follows again.
			transform.position = recordPosForRevive + Vector3.up * reviveHeight;
			transform.rotation = Quaternion.identity;
			playerController.ZeroSpeed ();
			if (tunnelTriggerBool) {
				ChangeCommonCamera ();
				tunnelTriggerBool = false;
			}
			StartCoroutine (WaitRevive (1));
			CameraManager.Instance.ReviveCommonCameraChange (true, transform.position);
			CameraManager.Instance.SetCame_CommonFollow (playerController.transform);
		} else if (reviveType == 2) {
			// Obstacle revive: the player moves back by 0.4 times the speed, so at speed 20 the
			// player moves 8 units back.
			transform.position += Vector3.forward * (-playerController.speed) * 0.4f;
			StartCoroutine (WaitRevive (2));
		}
	}

	//接受游戏状态改变
	public void HandleGameStateChangeEvent(StateType type){
		// The new GameController state is compared with the cached previous gameState before the
		// cache is overwritten; this order lets the code detect Death-to-Running (a revive) and a
		// resume from pause.
		if (type == StateType.GameState) {
			//判断是否是复活的事件刷新
			if (GameController.Instance.GameState == (int)GameStateType.Running && gameState == (int)GameStateType.Death) {
				WaitChangeReviveState (deathType);
				isRevive = true;
			}
			if (GameController.Instance.GameState == (int)GameStateType.Running && gameState == (int)GameStateType.Pause && reviveWaitType != 0) {
				// Resuming from pause during a revive restarts the full 2 s wait, because the
				// pause stopped the earlier one.
				StartCoroutine (WaitRevive (reviveWaitType));
			}
			gameState = GameController.Instance.GameState;

			//游戏进行状态
			if (gameState == (int)GameStateType.Running) {
				StartCroutineForGetBaseScore ();
			} else {
				//game为暂停和死亡结束相关所有协程
				if (gameState == (int)GameStateType.Pause) {
					// Stops the base-score loop, any pending revive wait and bounce sounds.
					StopAllCoroutines ();
				}
				//死亡停止所有协程
				if (gameState == (int)GameStateType.Death) {
					StopAllCoroutines ();
				}
			}
		}
	}
}
