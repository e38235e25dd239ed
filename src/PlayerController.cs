/*
 * Moves the player's Rigidbody along the track. Its forward velocity comes from speed, Move shifts
 * it sideways, and ControllerGravity switches gravity and the ConstantForce together. Other code
 * feeds in the state, road type and current collision transform. While state is nonzero,
 * FixedUpdate snaps the player onto that transform's x once it is within 0.1 and, during a touch,
 * records which side of it the player is on. On a URoad, Move uses that side to turn gravity on or
 * off, and inside a tunnel Move instead rotates the player around the tunnel centre. TouchBegin
 * and TouchOver arm and disarm these checks.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;

public class PlayerController : MonoBehaviour
{
	public Vector3 forceVec3_force = new Vector3(0f, 0f, 20f);
	public Vector3 forceVec3_impulse= new Vector3 (0f, 0f, 20f);
	public Vector3 forceVec3_accelaration = new Vector3 (0f, 0f, 20f);
	public Vector3 forceVec3_velocityChange = new Vector3(0f, 0f, 20f);

	public bool isNeed_ForceMode_Force = true;
	public bool isNeed_ForceMode_Impulse = true;
	public bool isNeed_ForceMode_Accelaration = true;
	public bool isNeed_ForceMode_VelocityChange = true;

	public bool once_ForceMode_Force = true;
	public bool once_ForceMode_Impulse = true;
	public bool once_ForceMode_Accelaration = true;
	public bool once_ForceMode_VelocityChange = true;

	private Rigidbody rigiPlayer;
	private ConstantForce addConstantForce;

	private Transform currentCollisionTrans;
	private bool isNeedCheckPos;
	/// <summary>
	/// 0 skips all FixedUpdate checks and is reset by SetState(0); 1 enables the URoad gravity
	/// logic in Move.
	/// </summary>
	private int state;
	/// <summary>
	/// 1 when the player's x is at or left of the collision transform, 2 when right of it, and 0
	/// until CheckPosState first runs.
	/// </summary>
	private int posState;
	private bool isNeesCheckPosState;

	private bool isEnterTurnArea;
	private bool isPlayedTurnAni;
	private bool isPlayingTurningAni;

	private Vector3 tarRotaVec;

	private List<Vector3> pathPointArray = new List<Vector3> ();
	public float passCurveTime = 4f;
	public AnimationCurve aniCurve = new AnimationCurve ();

	public float speed = 15f;
	public float leftRightLimit = 2f;
	private Vector3 forwardVelocity;
	private Vector3 currentVelocity;
	private RoadType currentRoadType;
	private int startListIndex;

	private Transform currentBaseTrans;

	/// <summary>
	/// Degrees turned around the tunnel centre per unit of clamped input in TunnelMove.
	/// </summary>
	public float tunnelRotateSensity = 2f;
	public float playerCommonMoveSensity = 1.6f;
	private bool isEnterTunnel;
	private Vector3 tunnelPos;

	public float addOrPopValue = 0.5f;
	public float upAddValue = 2f;
	public float speedMax = 50f;
	public float speedStartValue = 10f;
	/// <summary>
	/// Caps sideways input per Move call while limiting is on; TunnelMove allows 1.5 times this.
	/// </summary>
	public float deltaMax = 1f;

	/// <summary>
	/// Absolute world x bound that stops further tunnel rotation in each direction.
	/// </summary>
	public float xLimit = 3f;

	private static PlayerController instance;
	private bool isNeedLimit;
	public static PlayerController Instance
	{
		get
		{
			return instance;
		}
	}

	private bool isCheckInTunnelCenter;

	public bool IsCheckTunnelCenter
	{
		get { return isCheckInTunnelCenter; }
		set { isCheckInTunnelCenter = value; }
	}

	void Awake()
	{

		instance = this;

		// Each early return only skips the remaining lookups after logging; later calls still
		// dereference these fields.
		rigiPlayer = this.transform.GetComponent<Rigidbody> ();
		if (rigiPlayer == null) {
			Debug.LogError ("rigiPlayer null");
			return;
		}
		addConstantForce = this.transform.GetComponent<ConstantForce> ();
		if (addConstantForce == null) {
			Debug.LogError ("constantForce null");
			return;
		}
	}

	void Start ()
	{
		// LimitPlayerPosForLeftRight clamps against this object, which must exist in the scene at
		// Start.
		currentBaseTrans = GameObject.Find ("platform").transform;
		speed = speedStartValue;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// Physics-rate checks; both flags are set from touch and collision code, never here.
	/// </summary>
	void FixedUpdate()
	{
		if (state == 0) {
			return;
		}


		if (isNeedCheckPos) {
			CheckPosIsCenter ();
		}



		if (isNeesCheckPosState) {
			CheckPosState ();
		}
	}

	#region Function

	public void AddForce_Impulse(Vector3 force)
	{
		rigiPlayer.AddRelativeForce (force, ForceMode.Impulse);
	}

	public void AddForce_Force(Vector3 force)
	{
		rigiPlayer.AddRelativeForce (force, ForceMode.Force);
	}

	public void AddForce_Acceleration(Vector3 force)
	{
		rigiPlayer.AddRelativeForce (force, ForceMode.Acceleration);
	}

	public void AddForce_VelocityChange(Vector3 force)
	{
		rigiPlayer.AddRelativeForce (force, ForceMode.VelocityChange);
	}

	public void AddStartSpeedFunc()
	{
		AddStartSpeed ();
		DeathFlatControl.Instance.StartInitDeathPos ();
	}

	public void ZeroSpeed()
	{
		rigiPlayer.velocity = Vector3.zero;
	}

	/// <summary>
	/// Clamps only from above. For example, 49.8 + 0.5 gives 50, but a negative addValue can drop
	/// below speedStartValue.
	/// </summary>
	public void ChangeSpeedValue(float addValue)
	{
		speed += addValue;
		if (speed >= speedMax) {
			speed = speedMax;
		}
	}

	public void AddSpeedTool()
	{
		ChangeSpeedValue (addOrPopValue);
		UpdateSpeed (2);
	}

	public void PopSpeedTool(bool isCanUp)
	{
		if (isCanUp) {
			ChangeSpeedValue (addOrPopValue);
			UpdateSpeed (2);
		}
		// The upward impulse is applied even when isCanUp is false.
		rigiPlayer.AddForce (Vector3.up * upAddValue, ForceMode.Impulse);
	}


	public void AddStartSpeed()
	{
		
		rigiPlayer.velocity = Vector3.forward * speed;
		CameraManager.Instance.CameraEffectControl (true);
	}

	public void ReviveAddSpeed()
	{
		rigiPlayer.velocity = Vector3.forward * speed;
	}

	/// <summary>
	/// Both modes zero x and set z to speed; type 1 also clears vertical motion, while any other
	/// type keeps the current y.
	/// </summary>
	public void UpdateSpeed(int type)
	{
		if (type == 1) {
			rigiPlayer.velocity = new Vector3 (0f, 0f, speed);
		} else {
			rigiPlayer.velocity = new Vector3 (0f, rigiPlayer.velocity.y, speed);
		}
	}

	public void ControllerGravity(bool isUseGravity)
	{
		rigiPlayer.useGravity = isUseGravity;
		addConstantForce.enabled = isUseGravity;
	}

	public void SetVelocityYToZero()
	{
		rigiPlayer.velocity = new Vector3 (rigiPlayer.velocity.x, 0f, rigiPlayer.velocity.z);
	}

	public void SetVelocityXToZero()
	{
		rigiPlayer.velocity = new Vector3 (0f, rigiPlayer.velocity.y, rigiPlayer.velocity.z);
	}

	public void SetVelocityZToZero()
	{
		rigiPlayer.velocity = new Vector3 (rigiPlayer.velocity.x, rigiPlayer.velocity.y, 0f);
	}

	public void ZeroXOrZVelocity()
	{
		SetVelocityXToZero ();
	}

	public void IsFreezeRotationY(bool freezeRo)
	{
		if (freezeRo) {
			// Only the last two assignments take effect: true leaves
			// FreezeRotationY|FreezeRotationZ, false leaves only FreezeRotationZ.
			rigiPlayer.constraints = ~RigidbodyConstraints.FreezeRotation;
			rigiPlayer.constraints = RigidbodyConstraints.FreezeRotationY;
			rigiPlayer.constraints |= RigidbodyConstraints.FreezeRotationZ;
		} else {
			rigiPlayer.constraints = RigidbodyConstraints.FreezeRotationZ;
		}
	}

	public void OnRoadFirst()
	{
		if(state == 1)
		{
			return;
		}
		if (currentRoadType == RoadType.URoad) {
			UpdateSpeed (1);
		} else {
			UpdateSpeed (2);
		}
	}

	public void CheckPosIsCenter()
	{
		if (currentCollisionTrans == null) {
			return;
		}
		// Example: a player at x 2.05 over a transform at x 2.0 differs by 0.05, so it snaps to
		// 2.0, stops x motion and ends the check.
		if (Mathf.Abs (transform.position.x - currentCollisionTrans.position.x) < 0.1f)
		{
			
			transform.position = new Vector3 (currentCollisionTrans.position.x, transform.position.y, transform.position.z);
			SetVelocityXToZero ();
			SetIsNeedCheckPos (false);
			if (isEnterTunnel) {
				RotateMyself ();
			}

			// One-shot flag: it is cleared before notifying, so OnTunnelCenter fires once per
			// arming of IsCheckTunnelCenter.
			if (isCheckInTunnelCenter) {
				isCheckInTunnelCenter = false;
				PlayerCollisionManager.Instance.OnTunnelCenter ();
			}
		}
	}

	public void SetCheckType()
	{
		
	}
	public void SetIsNeedCheckPos(bool b)
	{
		isNeedCheckPos = b;
	}

	public void SetCurrentCollisionTrans(Transform trans)
	{
		currentCollisionTrans = trans;
		if (trans == null) {
			SetIsNeedCheckPos (false);
		}
		else 
		{
			
		}
	}

	public void SetState(int stateValue)
	{
		state = stateValue;
		// PassOverAdjustVelocity runs before the collision transform is cleared, because it copies
		// that transform's rotation.
		if (state == 0) {
			PassOverAdjustVelocity ();
			SetIsNeedCheckPos (false);
			SetCurrentCollisionTrans (null);
			ControllerGravity (true);
		} else if(state == 1)
		{
		}
	}

	public void SetRoadType(RoadType type)
	{
		currentRoadType = type;
	}

	public void PassOverAdjustVelocity()
	{
		UpdateSpeed (2);
		if (currentCollisionTrans != null) {
			rigiPlayer.rotation = currentCollisionTrans.rotation;
		} else {
		}
		SetRoadType (RoadType.None);
	}

	public void CheckPosState()
	{
		// Assumes currentCollisionTrans is set; FixedUpdate calls this only while a touch on a
		// URoad with state 1 armed it.
		if (transform.position.x <= currentCollisionTrans.position.x) {
			posState = 1;
		}
		else {
			posState = 2;
		}
	}

	public void SetDampState(bool valueBool)
	{
		isNeedLimit = valueBool;
	}
	public void Move(Vector3 vec)
	{
		if (isEnterTunnel) {
			TunnelMove (vec.x);
			return;
		}
		// Clamping replaces the whole vector, so y and z are dropped. Example: x 1.4 with deltaMax
		// 1 becomes 1, moving the player 1.6 on x.
		if (isNeedLimit)
		{
			if (vec.x > deltaMax)
			{
				vec = new Vector3 (deltaMax, 0f, 0f);
			}
			if (vec.x < -deltaMax)
			{
				vec = new Vector3 (-deltaMax, 0f, 0f);
			}
		}

		rigiPlayer.position += vec * playerCommonMoveSensity;

		// Moving left while left of centre, or right while right of it, turns gravity off, and the
		// opposite directions turn it on. A zero x also turns it off.
		if (currentRoadType == RoadType.URoad && state == 1) 
		{
			if (vec.x < 0f) {
				if (posState == 1) {
					ControllerGravity (false);
				}
				else if (posState == 2) {
					ControllerGravity (true);
				}
			}
			else if (vec.x > 0f) {
				if (posState == 1) {
					ControllerGravity (true);
				}
				else if (posState == 2) {
					ControllerGravity (false);
				}
			}
			else
			{
				ControllerGravity (false);
			}
		}
	}

	private void RotateMyself()
	{
		transform.DORotate (Vector3.zero, 0.2f);
	}

	/// <summary>
	/// Keeps x within leftRightLimit of the "platform" object; for example, platform at 0 with
	/// limit 2 clamps x to the range -2 to 2.
	/// </summary>
	public void LimitPlayerPosForLeftRight()
	{
		if (transform.position.x < currentBaseTrans.position.x - leftRightLimit)
		{
			transform.position = new Vector3 (currentBaseTrans.position.x - leftRightLimit, transform.position.y, transform.position.z);
			Debug.Log ("leftlfetleftleft");
		}

		if (transform.position.x > currentBaseTrans.position.x + leftRightLimit)
		{
			transform.position = new Vector3 (currentBaseTrans.position.x + leftRightLimit, transform.position.y, transform.position.z);
			Debug.Log ("RightRightRight");
		}


	}

	public void TouchOver()
	{
		// Ignored during Revive and End, so the centring check and gravity keep their previous
		// settings then.
		if (GameController.Instance.GameState == GameState.Revive || GameController.Instance.GameState == GameState.End) {
			return;
		}

		if (state == 1) {
			if (currentRoadType == RoadType.URoad || currentRoadType == RoadType.Tunnel) {
				SetIsNeedCheckPos (true);
			}
		} else if (state == 0) {
			SetIsNeedCheckPos (false);
		}
		ControllerGravity (true);
		// Ends the side tracking that TouchBegin armed, leaving posState at its last value.
		isNeesCheckPosState = false;
	}

	public void TouchBegin()
	{
		if (GameController.Instance.GameState == GameState.Revive) {
			return;
		}
		if (state == 1 && currentRoadType == RoadType.URoad) {
			isNeesCheckPosState = true;
		}

		// In a tunnel, gravity and the x and y velocity are cleared so TunnelMove's rotation alone
		// positions the player.
		if (isEnterTunnel) {
			ControllerGravity (false);
			SetVelocityXToZero ();
			SetVelocityYToZero ();
		}

	}


	public void EnterTurnArea(int type)
	{
	}

	public void DoTurnAni()
	{
		
	}

	public void EnterTurnAreaEnd(int type, Transform trans)
	{
	}

	public void RotateAniOver()
	{
	}

    private void StartTurnCamera()
    {
    }

    private void StartCommonCamera()
    {
    }

	public void EnterTunnel(bool isChangeIsEnterState)
	{
		// Called twice: with false it records the tunnel centre from currentCollisionTrans, which
		// must be set then; with true it switches Move into tunnel mode.
		if (isChangeIsEnterState) {
			isEnterTunnel = true;  
		} else {
			tunnelPos = currentCollisionTrans.position;
		}
	}

	/// <summary>
	/// Example: with deltaMax 1, an offset of 2 clamps to 1.5 and rotates 3 degrees about the z
	/// axis through the centre at the player's z. Nothing happens once x is already past xLimit in
	/// that direction.
	/// </summary>
	private void TunnelMove(float offset)
	{
		ControllerGravity (false);
		Vector3 tunnelPosition = new Vector3 (tunnelPos.x,tunnelPos.y,transform.position.z);
		if (offset > deltaMax * 1.5f) {
			offset = deltaMax * 1.5f;
		}

		if (offset < -deltaMax * 1.5f) {
			offset = -deltaMax * 1.5f;
		}

		if (offset > 0f) {
			if (transform.position.x >= xLimit) {
				return;
			}
			transform.RotateAround (tunnelPosition, Vector3.forward, offset * tunnelRotateSensity);
		} else if (offset < 0f) {
			if (transform.position.x <= -xLimit) {
				return;
			}
			transform.RotateAround (tunnelPosition, Vector3.forward, offset * tunnelRotateSensity);
		}
	}

	private void KeepAimPointNoRotate()
	{
		
	}

	public void OutTunnel()
	{
		isEnterTunnel = false;
	}

	/// <summary>
	/// Coroutine: after 2.2 seconds, clears velocity before restarting forward motion and the
	/// death-plane setup.
	/// </summary>
	IEnumerator WaitAddStartSpeed()
	{
		yield return new WaitForSeconds (2.2f);
		rigiPlayer.velocity = Vector3.zero;
		AddStartSpeed ();
		DeathFlatControl.Instance.StartInitDeathPos ();
	}
	#endregion
}
