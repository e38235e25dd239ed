/*
 * Sets up one road segment after it is placed. Init records the segment's group and index, may
 * start an endless side-to-side sway, and prepares the path-sign marker. It can also show the
 * score line, diamonds, and the speed or pop signs. Awake must run before Init because it caches
 * the score-line transform that later steps read. StopCroutine is the only thing that ends the
 * sway, since the coroutine loop never exits by itself.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class RoadItem : MonoBehaviour
{

    public int groupIndex;
    public int groupRoadNum;
    public int numIndex;
    //道路类型
    public RoadType roadType;

    /// <summary>
    /// Cached in Awake. GenerateDiamond reads it without a null check, while HideOrShowScoreLine
    /// checks it first.
    /// </summary>
    private Transform scoreLineTrans;

    //是否能左移或者右移
    public bool isCanMoveLeftRight;

    /// <summary>
    /// 得分钻石的间距
    /// </summary>
    float bigIntervalDiamond = 6.0f;
    /// <summary>
    /// Used for diamond types other than Single and MultiBigInterval.
    /// </summary>
    float smallIntervaldiamond = 5.0f;

    /// <summary>
    /// 底线和钻石的间距
    /// </summary>
    float diamondDisScoreLine = 0.5f;

    /// <summary>
    /// 左右偏移
    /// </summary>
    private float leftRightOffset = 2f;

    /// <summary>
    /// 动画执行时间
    /// </summary>
    float aniTime = 1.4f;
    /// <summary>
    /// Lower bound on aniTime after the per-group reduction in WaitForMoveAni.
    /// </summary>
    float aniTimeMin = 0.5f;

    /// <summary>
    /// Percent chance that a Normal road sways, tested against Random.Range(0, 100). A value of 80
    /// means draws 0 to 79 succeed.
    /// </summary>
    int movePro = 80;
    /// <summary>
    /// Same kind of percent chance, used for WaterBall roads.
    /// </summary>
    int movePro_WaterBall = 50;
    private void Awake()
    {
        //获取计分线的位置
        scoreLineTrans = StringManager.FindChildByName(transform, StringManager.ScoreLineName);
    }

    void Start()
    {

    }

    void Update()
    {

    }
    //循环左右移动道路
    IEnumerator WaitForMoveAni(bool leftRightBool)
    {
        // Later groups sway faster. For example, group 4 gives 1.4 - 0.2 = 1.2 s, and group 20
        // gives 0.4 s, which is then clamped to 0.5 s.
        aniTime -= groupIndex * 0.05f;

        if (aniTime <= aniTimeMin)
        {
            aniTime = aniTimeMin;
        }


        isCanMoveLeftRight = true;

        float leftRightTem = leftRightOffset;
        // Init passes true for even-numbered roads, so those move toward negative x first.
        float sign = leftRightBool ? -1 : 1;

        // The starting x is captured once, and every target below is an offset from it. This keeps
        // the road from drifting across cycles.
        float initXValue = transform.position.x;
        while (true)
        {
            // Pauses for leftRightOffset * 0.1 (0.2 s with the default of 2) before each cycle.
            yield return new WaitForSeconds(leftRightTem * 0.1f);
            float endValue = initXValue + (leftRightTem) * sign;
            transform.DOMoveX(endValue, aniTime);

            // Each wait is longer than the tween before it, so a new DOMoveX never starts while
            // the previous one is still running. With aniTime 1.2, for example, the wait is 1.8 s
            // after a 1.2 s move.
            yield return new WaitForSeconds(1.5f * aniTime);
            endValue = initXValue - (leftRightTem) * sign;
            // Crosses twice the offset, from +2 to -2 for example, so it is given twice the
            // duration to keep the same speed.
            transform.DOMoveX(endValue, 2 * aniTime);

            yield return new WaitForSeconds(2.5f * aniTime);

            endValue = initXValue;
            transform.DOMoveX(endValue, aniTime);

            // This wait equals the return tween's length, so the next cycle starts after the extra
            // 0.2 s pause.
            yield return new WaitForSeconds(aniTime);

        }
    }
    /// <summary>
    /// 停止左右移动协程
    /// </summary>
    public void StopCroutine()
    {
        // Stops every coroutine on this component, not only the sway. A tween already started by
        // DOMoveX is not affected by this call.
        StopAllCoroutines();
    }

    /// <summary>
    /// 生成道路末端的路径道具
    /// </summary>
    /// <param name="type">道具类型</param>
    /// <param name="group">道路组号</param>
    /// <param name="num">道路序号</param>
    /// <param name="currentGroupRoadNum">当前路段的路组数</param>
    /// <param name="isShowScoreLine">是否显示底线线条</param>
    /// <param name="diaPrefab">钻石预制体</param>
    /// <param name="diaType">钻石类型（两个、多个、不显示）</param>
    /// <param name="addSpeed">是否显示加速路标</param>
    /// <param name="pop">是否显示冲顶路标</param>
    public void Init(RoadType type, int group, int num, int currentGroupRoadNum, bool isShowScoreLine, GameObject diaPrefab, DiamondShowType diaType, bool addSpeed, bool pop)
    {
        groupIndex = group;
        roadType = type;
        numIndex = num;
        groupRoadNum = currentGroupRoadNum;
        // Even indices give true and odd give false, so neighboring roads sway in opposite
        // directions.
        bool leftRightBool = num % 2 == 0 ? true : false;
        //是否产生离谱左移右移道具
        if (type == RoadType.WaterBall)
        {
            // On WaterBall roads, 0 to 49 starts the sway. The last road in the group never sways.
            int randomValue = UnityEngine.Random.Range(0, 100);  //会产生0-99的数字

            //最后一个路组不允许产生
            if (randomValue < movePro_WaterBall && num != (currentGroupRoadNum - 1))
            {
                StartCoroutine(WaitForMoveAni(leftRightBool));
            }

            //添加路径符号
            AddSignJudgePathGenerateOrDestroy(1);
        }
        else if (type != RoadType.Tunnel)
        {
            if (type == RoadType.Normal)
            {
                int randomValue = UnityEngine.Random.Range(0, 100);  //会产生0-99的数字

                //最后一个路组不允许产生
                if (randomValue < movePro && num != (currentGroupRoadNum - 1))
                {
                    StartCoroutine(WaitForMoveAni(leftRightBool));
                }
            }

            //添加路径符号
            AddSignJudgePathGenerateOrDestroy(2);
        }

        //是否显示底线的线条
        if (isShowScoreLine)
        {
            // Only ever turns the line on here. A line that is already visible is left as it is
            // when the flag is false.
            HideOrShowScoreLine(isShowScoreLine);
        }

        //生成钻石
        if (diaType != DiamondShowType.None)
        {
            GenerateDiamond(diaPrefab, diaType);
        }

        //显示加速标志
        if (addSpeed)
        {
            ShowAddSpeedOrPop(StringManager.Tag_AddSpeed);
        }
        //显示冲顶标志
        if (pop)
        {
            ShowAddSpeedOrPop(StringManager.Tag_Pop);
        }
    }

    #region 添加路径符号 用以确定游戏角色生成的位置和游戏角色走完毕销毁自身

    /// <summary>
    /// 添加路径符号 用以确定游戏角色生成的位置和游戏角色走完毕销毁自身
    /// </summary>
    /// <param name="sign">2 复制并添加普通符号  其他 激活已有符号</param>
    public void AddSignJudgePathGenerateOrDestroy(int sign)
    {
        // The marker child is looked up by name. If it is missing, an error is logged and nothing
        // is added.
        Transform pathSignTra = StringManager.FindChildByName(transform, StringManager.PosBaseTransName);
        if (pathSignTra == null)
        {
            Debug.LogError("找不见");
            return;
        }

        GameObject pathSignGameobj = null;
        if (sign == 2)
        {
            // The copy is parented to this road and put at the original's world position, so both
            // markers sit together.
            pathSignGameobj = Instantiate(pathSignTra.gameObject);
            pathSignGameobj.transform.parent = transform;
            pathSignGameobj.transform.position = pathSignTra.position;
        }
        else
        {
            pathSignGameobj = pathSignTra.gameObject;
            pathSignGameobj.SetActive(true);
        }

        // The tag is applied in both modes so other code can find the marker by tag.
        pathSignGameobj.tag = StringManager.Tag_PathSignName;

        //设置碰撞器,用以确定游戏角色的位置
        BoxCollider boxCollider = pathSignGameobj.GetComponent<BoxCollider>();
        if (boxCollider != null)
        {
            // In the marker's local space, this tall, thin box spans y from -2 to 58 (center 28 ±
            // 30) and 50 units across.
            boxCollider.size = new Vector3(50, 60, 0.1f);
            boxCollider.center = new Vector3(0, 28, 0);
        }
        else
        {
            Debug.LogError("collider null");
            return;
        }
    }
    #endregion
    /// <summary>
    /// 计算到达隧道的时间和高度
    /// </summary>
    /// <param name="speed">当前速度</param>
    /// <param name="gValue">重力值</param>
    public void SetTunnelRoadDisAndHeight(float speed, float gValue)
    {
        //推出当前速度跑完距离需要的时间
        float horiztalDis = GeneratePath.Instance.tunnelDis;
        // Example: a tunnel distance of 20 at speed 10 gives t = 2 s. With g = 9.8 this yields h =
        // 0.5 · 9.8 · 4 = 19.6.
        float arriveTunnelTime = horiztalDis / speed; //t = s/v

        //根据上抛运动公式计算出高度
        float heightDis = 0.5f * gValue * arriveTunnelTime * arriveTunnelTime;//h = 0.5gt^2

        Debug.Log("horiztalDis:" + horiztalDis + "       arriveTunnelTime:" + arriveTunnelTime + "      heightDis:" + heightDis + "  velocity:" + PlayerController.Instance.GetComponent<Rigidbody>().velocity);


        // Only the lookup result is checked. The computed height is written to the log and not
        // applied here.
        Transform tunnelWall = StringManager.FindChildByName(transform, StringManager.Tag_Road_TunnelRoad);
        if (tunnelWall == null)
        {
            Debug.LogError("找不见");
            return;
        }
    }
    /// <summary>
    /// 隐藏计分线或者显示计分线
    /// </summary>
    /// <param name="value"></param>
    public void HideOrShowScoreLine(bool value)
    {
        if (scoreLineTrans != null)
        {
            scoreLineTrans.gameObject.SetActive(value);
        }
    }
    /// <summary>
    /// 获取计分线的Transform
    /// </summary>
    /// <returns></returns>
    public Transform GetScoreLineTrans()
    {
        return scoreLineTrans;
    }
    /// <summary>
    /// 生成得分点
    /// </summary>
    /// <param name="diaPre"></param>
    /// <param name="diaType"></param>
    void GenerateDiamond(GameObject diaPre, DiamondShowType diaType)
    {
        // A single diamond sits just above the score line's center (0.5 units up), and the method
        // returns early.
        if (diaType == DiamondShowType.Single)
        {
            GameObject diaObj = Instantiate(diaPre);
            if (diaObj != null)
            {
                Transform diaTrans = diaObj.transform;
                diaTrans.parent = this.transform;
                diaTrans.position = scoreLineTrans.position + Vector3.up * diamondDisScoreLine;
            }
            return;
        }
        MeshFilter meshFilter = scoreLineTrans.GetComponent<MeshFilter>();

        // The mesh's local y extent times the world y scale is used as the line's length along
        // world z.
        float zLength = meshFilter.sharedMesh.bounds.size.y * scoreLineTrans.lossyScale.y;

        //生成的钻石数量
        int diamondNum = 0;
        //钻石之间的间距
        float diamondInterval = 0;
        if (diaType == DiamondShowType.MultiBigInterval)
        {
            // Truncation rounds the count down. For example, a length of 32 gives 5 diamonds at
            // interval 6, or 6 at interval 5.
            diamondNum = (int)(zLength / bigIntervalDiamond) ;
            diamondInterval = bigIntervalDiamond;
        }
        else
        {
            diamondNum = (int)(zLength / smallIntervaldiamond);
            diamondInterval = smallIntervaldiamond;
        }

        Vector3 originalPoint;

        //第一个钻石生成的位置
        if (roadType == RoadType.Normal)
        {
            //正常道路 圆点在计分线的中间 顺序是中间的位置往前依次放置
            originalPoint = scoreLineTrans.position - Vector3.forward * (zLength / 2) + Vector3.up * diamondDisScoreLine;
        }
        else
        {
            //其他道路 圆点在计分线的局部空间  顺序是随机左或右放置
            int side = UnityEngine.Random.Range(0, 2); ;
            if (side == 0)
            {
                originalPoint = scoreLineTrans.position - Vector3.forward * (zLength / 2) + Vector3.up * diamondDisScoreLine;
            }
            else
            {
                originalPoint = scoreLineTrans.GetChild(0).position - Vector3.forward * (zLength / 2) + Vector3.up * diamondDisScoreLine;
            }
        }
        // Starts at 1, so no diamond is placed exactly at the start point.
        for (int i = 1; i <= diamondNum; i++)
        {
            GameObject diaObj = Instantiate(diaPre);
            if (diaObj != null)
            {
                Transform diaTrans = diaObj.transform;
                diaTrans.parent = this.transform;
                diaTrans.position = originalPoint + Vector3.forward * i * diamondInterval;
            }
        }
    }

    /// <summary>
    /// 显示加速的标志或者显示冲顶的标志
    /// </summary>
    /// <param name="name"></param>
    private void ShowAddSpeedOrPop(string name)
    {
        // Looks up the child by the given name and does nothing if it is absent. A sign is never
        // hidden here.
        Transform tra = StringManager.FindChildByName(transform, name);
        if (tra != null)
        {
            tra.gameObject.SetActive(true);
        }
    }

}
