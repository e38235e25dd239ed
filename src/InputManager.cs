/*
 * Reads touch input every frame and turns it into begin, move and end calls. Each call goes to the
 * PlayerController while the game is in the Doing state, or to the StartEffectController while it
 * is in the Begin state. Only horizontal movement counts: the x change since the previous frame is
 * multiplied by inputSensity. A gesture that ever had two fingers down never sends an end call,
 * and the two-finger flag resets only when no finger remains. gameState is refreshed from
 * GameController's state event, and Start needs GameController, PlayerController and
 * StartEffectController instances to exist already.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{

    private static InputManager instance = null;
    public static InputManager Instance { get { return InputManager.instance; } }

    /// <summary>
    /// True only after some InputManager's Awake has run.
    /// </summary>
    public static bool IsInited() { return null != instance && isInited; }

    private static bool isInited;
    void Awake() { instance = this; isInited = true; }

    /// <summary>
    /// input的敏感度
    /// </summary>
    public float inputSensity = 0.008f;

    #region 游戏逻辑相关

    private StartEffectController startEffectController;
    private PlayerController playInstance;
    /// <summary>
    /// Holds the int value of a StateType. It stays 0 until HandleGameStateChangeEvent copies a
    /// state in.
    /// </summary>
    private int gameState;

    /// <summary>
    /// 第一个开始触摸的点
    /// </summary>
    private Vector2 touchStartPos;
    private Transform cameraMainTrans;
    /// <summary>
    /// 是否点击两下
    /// </summary>
    private bool getTwoTouch;
    private float disBtwTouch;
    /// <summary>
    /// 鼠标是否开始点击
    /// </summary>
    private bool isMouseDown;


    public void Start()
    {
        // Throws if GameController.Instance is not set when Start runs.
        GameController.Instance.GameStateEvent += HandleGameStateChangeEvent;

        this.touchStartPos = Vector2.zero;
        this.getTwoTouch = false;
        this.isMouseDown = false;
        // Instances are cached once here, so a controller created later is not picked up.
        this.playInstance = PlayerController.Instance;
        this.startEffectController = StartEffectController.Instance;
    }


    /// <summary>
    /// 初始化手指委或者鼠标按下的处理
    /// </summary>
    public void HandleTouchOrMouseBegin()
    {
        // In any state other than Doing or Begin the call does nothing; the same holds for the end
        // and move handlers below.
        if (this.gameState == (int)StateType.Doing)
        {
            this.playInstance.TouchBegin();
        }
        else if (this.gameState == (int)StateType.Begin)
        {
            this.startEffectController.TouchBegin();
        }
    }

    public void HandleTouchOrMouseOver()
    {
        if (this.gameState == (int)StateType.Doing)
        {
            this.playInstance.TouchOver();
        }
        else if (this.gameState == (int)StateType.Begin)
        {
            this.startEffectController.TouchOver();
        }
    }

    public void HandleTouchOrMouseOn(Vector3 offset)
    {
        if (this.gameState == (int)StateType.Doing)
        {
            this.playInstance.Move(offset);
        }
        else if (this.gameState == (int)StateType.Begin)
        {
            this.startEffectController.CameraRotateController(offset);
        }
    }

    private void Update()
    {
        this.GetTouchEvent();
    }


    /// <summary>
    /// 获得触摸事件
    /// </summary>
    private void GetTouchEvent()
    {
        // Clearing the two-finger flag only when every finger has lifted means the last finger of
        // a pinch cannot trigger an end call.
        if (Input.touchCount == 0)
        {
            this.getTwoTouch = false;
            return;
        }
        else if (Input.touchCount == 1)
        {
            Touch t = Input.GetTouch(0);
            // Stationary and Canceled phases fall through without any call.
            if (t.phase == TouchPhase.Began)
            {
                this.touchStartPos = t.position;
                this.HandleTouchOrMouseBegin();
                return;
            }
            else if (t.phase == TouchPhase.Moved)
            {
                // The delta is measured from the previous frame because touchStartPos is moved at
                // the end of this branch. Example: x moves from 100 to 150, so 50 × 0.008 gives an
                // x offset of 0.4, and y is dropped.
                Vector2 offset = t.position - this.touchStartPos;
                Vector3 userMoveOffset = new Vector3(offset.x, 0, 0) * this.inputSensity;
                this.HandleTouchOrMouseOn(userMoveOffset);
                this.touchStartPos = t.position;
                return;
            }
            else if (t.phase == TouchPhase.Ended)
            {
                // Skips the end call when two fingers were down earlier in this gesture.
                if (this.getTwoTouch)
                {
                    return;
                }
                this.HandleTouchOrMouseOver();
                return;
            }
        }
        else if (Input.touchCount == 2)
        {
            Touch t1 = Input.GetTouch(0);
            Touch t2 = Input.GetTouch(1);
            // When one of two fingers lifts, the anchor moves to the finger still down, so the
            // next one-finger delta does not jump.
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                this.touchStartPos = t2.position;
            }
            if (Input.GetTouch(1).phase == TouchPhase.Ended)
            {
                this.touchStartPos = t1.position;
            }
            this.getTwoTouch = true;
            return;
        }
        return;
    }

    /// <summary>
    /// 判断是否点击结束
    /// </summary>
    /// <param name="touch"></param>
    /// <returns></returns>
    private bool IsTouchDown(Touch touch)
    {
        // True while the finger is down, whether or not it is moving.
        return touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved;
    }
    /// <summary>
    /// 得到鼠标输入事件
    /// </summary>
    private void GetMouseEvent()
    {
        // Mouse input follows the touch flow and is skipped while two or more fingers are down.
        if (Input.touchCount >= 2)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            this.touchStartPos = Input.mousePosition;
            this.isMouseDown = true;
            this.HandleTouchOrMouseBegin();
            return;
        }

        if (Input.GetMouseButtonUp(0))
        {
            this.touchStartPos = Input.mousePosition;
            this.isMouseDown = false;
            this.HandleTouchOrMouseOver();
            return;
        }

        if (Input.GetMouseButton(0))
        {
            // A held button is ignored unless its press was seen, so no move is sent without a
            // begin first.
            if (!this.isMouseDown)
            {
                return;
            }
            Vector2 offset = (Vector2)Input.mousePosition - this.touchStartPos;
            // Only x is kept; the Vector3 is converted back to a Vector2 when assigned.
            offset = new Vector3(offset.x, 0, 0) * this.inputSensity;
            this.HandleTouchOrMouseOn(offset);
            this.touchStartPos = Input.mousePosition;
            return;
        }
    }

    /// <summary>
    /// 将touch产生的位移转施加到世界坐标的位移
    /// </summary>
    /// <param name="vec"></param>
    /// <returns></returns>
    private Vector3 ScreenToWorld(Vector3 vec)
    {
        return Vector3.zero;
    }


    /// <summary>
    /// 当手指为两个的时候，
    /// 计算转化到世界坐标系的位移
    /// </summary>
    /// <param name="vec1"></param>
    /// <param name="vec2"></param>
    /// <param name="targetZ"></param>
    /// <returns></returns>
    private Vector3 GetTwoScreenPointToWorldOffset(Vector2 vec1, Vector2 vec2, float targetZ)
    {
        return Vector3.zero;
    }


    public void HandleGameStateChangeEvent(StateType type)
    {
        // Only Begin events update gameState, and the value is read from
        // GameController.Instance.GameState rather than from the event argument.
        if (type == StateType.Begin)
        {
            this.gameState = GameController.Instance.GameState;
        }
    }


    #endregion

}
