/*
 * Lays out a road path group by group: each GenerateGroupPath call asks GetPathBigType for a group
 * kind (DangBan, TanTanWaterBall or Tunnel), then clones random prefabs from the matching lists.
 * Every clone is placed at the current anchor transform, nudged by a random offset, and the anchor
 * then moves to the clone or its named child, so pieces chain one after another. The last piece of
 * a non-tunnel group triggers buildings and balloons between the group's first and last anchors.
 * Each clone gets a RoadItem kept in roadList in creation order, which DestroySomeOfRoadList and
 * HideOrShowScoreLine rely on; Init must run, as Awake does, before any generation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

/// <summary>
/// 生成路
/// </summary>
public class GeneratePath : MonoBehaviour
{
    /// <summary>
    /// Handed to every RoadItem.Init call, whatever the road type.
    /// </summary>
    public GameObject diamonPrefab;

    /// <summary>
    /// Prefab pools. Their counts are cached once in Init, so random indices use each list's size
    /// as it was at Awake.
    /// </summary>
    public List<GameObject> flatRoad_1;
    public List<GameObject> flatRoad_2;
    public List<GameObject> flatRoad_3;
    public List<GameObject> uRoad_1;
    public List<GameObject> uRoad_2;
    public List<GameObject> circleSpecialRoad;
    public List<GameObject> tunnelSpecialRoad;
    public List<GameObject> builingPrefabList;
    public List<GameObject> cloundBalloonList;

    /// <summary>
    /// Holds each clone's RoadItem in creation order, so index 0 is always the oldest live piece.
    /// </summary>
    private List<RoadItem> roadList = new List<RoadItem>();
    #region random offset
    /// <summary>
    /// The lateral offset is drawn from [-4, 4] by default for every piece except tunnels, whose x
    /// is forced to 0.
    /// </summary>
    public float leftRigth_Offset = 4.0f;

    /// <summary>
    /// Each _Min is a fixed step and each _Dis is the width of the random extra; forward extras are
    /// also scaled by moveSpeedSensitity.
    /// </summary>
    public float frontBack_offset_Min = 1.0f;
    public float frontBack_offset_Dis = 5.0f;

    public float upDown_offset_Min = 1.0f;
    public float upDown_offset_Dis = 5.0f;

    public float circleSpecialFrontBack_offset_Min = 0.2f;
    public float circleSpecialFrontBack_offset_Dis = 2f;

    public float circleSpecialUpDown_offset_Min = 0.4f;
    public float circleSpecialUpDown_offset_Dis = 2f;

    public float tunnelSpecialFrontBack_offset_Min = 1.0f;
    public float tunnelSpecialFrontBack_offset_Dis = 3.0f;

    public float tunnelSpecialUpDown_offset_Min = 1.0f;
    public float tunnelSpecialUpDown_offset_Dis = 2f;


    public float tunnelDis = 14.0f;

    /// <summary>
    /// Applied as the first parent's rotation; WaterBall and Tunnel clones get the negated angle
    /// locally, which for this single-axis default cancels the parent's tilt in world space.
    /// </summary>
    public Vector3 roadRotateAngle = new Vector3(30, 0, 0);
    #endregion


    [Space(20)]
    public int everyGroupNum = 20;

    /// <summary>
    /// Used with the int Random.Range, whose upper bound is exclusive, so defaults give 30 to 59
    /// pieces.
    /// </summary>
    public int everyCircleSpecialGroupNum_Min = 30;
    public int everyCircleSpecialGroupNum_Max = 60;
    public int everyTunnelNum = 1;

    /// <summary>
    /// Group spacing between tunnels; GetPathBigType rewrites it after each of the first four
    /// tunnels.
    /// </summary>
    public int fixedGroupNumToGenerateTunnel = 6;

    /// <summary>
    /// Cumulative thresholds against a roll in [0, 100): by default below 45 is flat, 45–89 is U,
    /// and 90–99 takes the curve branch.
    /// </summary>
    public int flatRoadProbability = 45;
    public int uRoadProbability = 90;
    public int curveRoadProbability = 100;

    /// <summary>
    /// First roll decides whether any diamonds appear; the next three are cumulative thresholds on
    /// a second roll, e.g. 45 gives Single for 0–44, MultiBigInterval for 45–79 and
    /// MultiSmallInterval for 80–99.
    /// </summary>
    public int diamondInScoreLineProbability = 50;
    public int singleDiamondProbality = 45;
    public int manyBigIntervalProbility = 80;
    public int manySmallIntervalProbility = 100;

    /// <summary>
    /// Percent chances, each rolled independently for every flat road piece.
    /// </summary>
    public int addSpeedProbability = 50;
    public int popProbability = 50;

    //flatRoad level
    private int widthProbility1 = 50;
    /// <summary>
    /// Cumulative thresholds choosing the flat road pool: below 50 pool 1, 50–79 pool 2, the rest
    /// pool 3.
    /// </summary>
    private int widthProbility2 = 80;
    private int widthProbility3 = 100;

    //路走到一定步数概率提升
    public int baseCircleSpecialProbi = 5;
    public int fixedcircleSpecialAddValue = 10;
    /// <summary>
    /// Grows by fixedcircleSpecialAddValue after each DangBan group chosen by the roll and drops
    /// back to the base when TanTanWaterBall wins, so with defaults the chance runs 5, 15, 25
    /// percent and so on.
    /// </summary>
    public int currentCircleSpecialProbi = 5;
    /// <summary>
    /// Counts tunnels up to five; only the first four change the tunnel spacing.
    /// </summary>
    private int helpGenerateTunnelCalor;

    /// <summary>
    /// Ratio of current speed to Speeddamp, 1 when speed equals Speeddamp, as in the initial calls.
    /// </summary>
    private float moveSpeedSensitity = 1;

    public float Speeddamp = 10.0f;


    [HeaderAttribute("Building setting:")]
    public float buildingLeftRightDis = 4f;
    /// <summary>
    /// Row spacing along z for the side buildings; the span between group anchors divided by this
    /// gives the row count.
    /// </summary>
    public float buildingWidth = 3f;

    /// <summary>
    /// Every row whose index is a multiple of this uses the balloon pool instead of the building
    /// pool.
    /// </summary>
    public int cloundInterval = 5;

    public int fixedGroupNumToGenerateTunnelMax = 6;

    /// <summary>
    /// Extra drop applied to every building below the sloped row height.
    /// </summary>
    public float wholeOffsetYDis = 3f;

    /// <summary>
    /// Random scale factors applied to the side distance and to each row's drop, drawn per
    /// building.
    /// </summary>
    public float buildingLROffsetMin = 0.8f;
    public float buildingLROffsetMax = 1.2f;

    public float buildingUDOffsetMin = 0.8f;
    public float buildingUDOffsetMax = 1.2f;

    private int flatRoad_1_length;
    private int flatRoad_2_length;
    private int flatRoad_3_length;
    private int uRoad_1_length;
    private int uRoad_2_length;
    private int circleSpecialRoad_length;
    private int tunnelSpecialRoad_length;

    private int builingPrefabList_length;

    private int cloundBalloonList_length;

    /// <summary>
    /// Counts non-tunnel groups only; a Tunnel return leaves it unchanged, which is what stops the
    /// tunnel test from repeating.
    /// </summary>
    private int currentGroupNum;
    private int lastTunnelGroupNum;
    /// <summary>
    /// Counts every GetPathBigType call, tunnels included, and is passed to each RoadItem as its
    /// group index.
    /// </summary>
    private int currentAllGroupIndex;
    DiamondShowType willGenerateDiamondType;

    /// <summary>
    /// Kind of the previous group, consulted to block back-to-back tunnels and to force DangBan
    /// after TanTanWaterBall.
    /// </summary>
    PathBigType currentPathType;

    /// <summary>
    /// Root whose first child becomes the initial parent; clones are parented under
    /// currentPathParentTrans, and currentPosBaseTrans is where the next piece starts.
    /// </summary>
    public Transform pathManagerAllTrans;
    private Transform currentPathParentTrans;
    private Transform currentPosBaseTrans;
    private Transform buildingGroupStartTrans;
    private Transform buildingGroupEndTrans;

    private static GeneratePath instance = null;

    //来自收集分数轨道系统的启示
    //是否要在生成轨道时根据判定判定是否要开启自然补偿-提升让玩家收集分数线条的欲望
    private bool isContinueScoreLine;
    /// <summary>
    /// Logs an error and returns null when read before any Awake has set the instance.
    /// </summary>
    public static GeneratePath Instance 
    {
        get
        {
            if (instance != null)
            {
                return instance;
            }
            else
            {
                Debug.LogError("instance null");
                return null;
            }
        }
    }

    private void Awake()
    {
        instance = this;
        Init();
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    /// <summary>
    /// Builds one group now and exactly one more after two seconds; nothing here repeats beyond
    /// that.
    /// </summary>
    public void InitGenerateRoad() {
        GenerateGroupPath(Speeddamp);
        StartCoroutine(WaitGeneratePath());
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Needs pathManagerAllTrans to have at least one child; that child is tilted by
    /// roadRotateAngle and serves as both first parent and first anchor.
    /// </summary>
    private void Init()
    {
        currentGroupNum = 0;
        lastTunnelGroupNum = 0;
        currentAllGroupIndex = 0;
        currentPathType = PathBigType.DangBan;

        currentCircleSpecialProbi = baseCircleSpecialProbi;
        flatRoad_1_length = flatRoad_1.Count;
        flatRoad_2_length = flatRoad_2.Count;
        flatRoad_3_length = flatRoad_3.Count;
        uRoad_1_length = uRoad_1.Count;
        uRoad_2_length = uRoad_2.Count;
        circleSpecialRoad_length = circleSpecialRoad.Count;
        tunnelSpecialRoad_length = tunnelSpecialRoad.Count;
        builingPrefabList_length = builingPrefabList.Count;
        cloundBalloonList_length = cloundBalloonList.Count;
        //generate first parent path transform
        currentPathParentTrans = pathManagerAllTrans.GetChild(0);
        currentPathParentTrans.rotation = Quaternion.Euler(roadRotateAngle);

        currentPosBaseTrans = currentPathParentTrans;
    }
    public void GenerateGroupPath(float speed)
    {
        // Sets the speed scaling before any clone is placed, so every offset in this group uses
        // it.
        UpdateSpeedSensity(speed);

        PlayerCollisionManager pcm = PlayerController.Instance.GetComponent<PlayerCollisionManager>();
        // Without the component the flag keeps its previous value; it is then handed to every
        // RoadItem of this group.
        if (pcm != null)
        {
            isContinueScoreLine = pcm.IsContinueScoreLine;
        }
        //1.判别大类别-当前组是什么类型的组
        //2.根据类型生成不同的组集合
        currentPathType = GetPathBigType();
        switch (currentPathType)
        {
            case PathBigType.DangBan:
                GenerateAGroupDangBan(everyGroupNum);
                break;
            case PathBigType.TanTanWaterBall:
                int num = GetRandomIntValue(everyCircleSpecialGroupNum_Min, everyCircleSpecialGroupNum_Max);
                GenerateAGroupTanTanWaterBall(num);
                break;
            case PathBigType.Tunnel:
                GenerateATunnelRoad(everyTunnelNum);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Example with the default spacing 6: the first call gives DangBan; when a call starts with
    /// currentGroupNum at 6, it returns Tunnel and spacing becomes 7; later tunnels come at 13,
    /// then 25 (spacing 12), 43 (18), then every fixedGroupNumToGenerateTunnelMax groups.
    /// </summary>
    public PathBigType GetPathBigType()
    {
        currentAllGroupIndex++;

        //first deise
        if (currentGroupNum == 0)
        {
            currentGroupNum++;
            return PathBigType.DangBan;
        }

        // A tunnel is due once fixedGroupNumToGenerateTunnel groups have passed since the last one,
        // but never twice in a row; since currentGroupNum does not advance, the next call falls
        // through to the other checks.
        if ((currentGroupNum - lastTunnelGroupNum) % fixedGroupNumToGenerateTunnel == 0 &&
            currentPathType != PathBigType.Tunnel)
        {
            // The tunnel test runs before the TanTanWaterBall check, so a tunnel may directly
            // follow a TanTanWaterBall group.
            if (helpGenerateTunnelCalor <= 4)
            {
                helpGenerateTunnelCalor++;
                switch (helpGenerateTunnelCalor)
                {
                    case 1:
                        fixedGroupNumToGenerateTunnel = 7;
                        break;
                    case 2:
                        fixedGroupNumToGenerateTunnel = 12;
                        break;
                    case 3:
                        fixedGroupNumToGenerateTunnel = 18;
                        break;
                    case 4:
                        fixedGroupNumToGenerateTunnel = fixedGroupNumToGenerateTunnelMax;
                        break;
                    default:
                        break;
                }
            }

            Debug.Log("currentGroup:" + currentGroupNum);
            lastTunnelGroupNum = currentGroupNum;

            return PathBigType.Tunnel;
        }

        // A TanTanWaterBall group is always followed by DangBan unless a tunnel is due.
        if (currentPathType == PathBigType.TanTanWaterBall)
        {
            currentGroupNum++;
            return PathBigType.DangBan;
        }

        //check circle special road
        int randomValue = GetRandomIntValue(0, 100);
        if (randomValue < currentCircleSpecialProbi)
        {
            currentCircleSpecialProbi = baseCircleSpecialProbi;
            //5+10
            currentGroupNum++;
            return PathBigType.TanTanWaterBall;
        }
        else
        {
            if (currentGroupNum != 0)
            {
                currentCircleSpecialProbi += fixedcircleSpecialAddValue;
            }
            currentGroupNum++;
            return PathBigType.DangBan;
        }
    }

    /// <summary>
    /// 生成一组档板路
    /// </summary>
    /// <param name="num"></param>
    private void GenerateAGroupDangBan(int num)
    {
        // Each index rolls once; in the curve range nothing is created for that index.
        for (int i = 0; i < num; i++)
        {
            int randomValue = GetRandomIntValue(0, 100);
            if (randomValue < flatRoadProbability)
            {
                GenerateFlatRoad(i);
            }
            else if (randomValue < uRoadProbability)
            {
                GenerateURoad(i);
            }
            else
            {
                //generate Curve road
            }
        }
    }

    /// <summary>
    /// 生成stop飞碟 group
    /// </summary>
    /// <param name="num"></param>
    private void GenerateAGroupTanTanWaterBall(int num)
    {
        for (int i = 0; i < num; i++)
        {
            // Uniform pick; the exclusive upper bound keeps the index inside the list.
            int randomValue = GetRandomIntValue(0, circleSpecialRoad_length);
            GameObject origionalObj = circleSpecialRoad[randomValue];
            GameObject tempObj = Instantiate(origionalObj);
            // Passing num as the group size lets the last clone trigger building placement.
            SetCloneObjProperty(tempObj, RoadType.WaterBall, i, num);
        }
    }

    /// <summary>
    /// 生成黄色圆弧轨道
    /// </summary>
    /// <param name="numIndex">第几组，for循环的索引</param>
    private void GenerateFlatRoad(int numIndex)
    {
        int randomValue = GetRandomIntValue(0, 100);
        GameObject origionalObj = null;
        if (randomValue < widthProbility1)
        {
            origionalObj = flatRoad_1[GetRandomIntValue(0, flatRoad_1_length)];
        }
        else if (randomValue < widthProbility2)
        {
            origionalObj = flatRoad_2[GetRandomIntValue(0, flatRoad_2_length)];
        }
        else
        {
            origionalObj = flatRoad_3[GetRandomIntValue(0, flatRoad_3_length)];
        }
        GameObject tempObj = Instantiate(origionalObj);
        SetCloneObjProperty(tempObj, RoadType.FlatRoad, numIndex, everyGroupNum);
    }

    /// <summary>
    /// 生成蓝色圆弧轨道
    /// </summary>
    private void GenerateURoad(int numIndex)
    {
        int randomValue = GetRandomIntValue(0, 100);
        GameObject origionalObj = null;
        // Fixed even split between the two U road pools.
        if (randomValue < 50)
        {
            origionalObj = uRoad_1[GetRandomIntValue(0, uRoad_1_length)];
        }
        else
        {
            origionalObj = uRoad_2[GetRandomIntValue(0, uRoad_2_length)];
        }
        GameObject tempObj = Instantiate(origionalObj);
        SetCloneObjProperty(tempObj, RoadType.URoad, numIndex, everyGroupNum);
    }

    /// <summary>
    /// 生产隧道路
    /// </summary>
    /// <param name="num"></param>
    private void GenerateATunnelRoad(int num)
    {
        for (int i = 0; i < num; i++)
        {
            int randomValue = GetRandomIntValue(0, tunnelSpecialRoad_length);
            GameObject origionalObj = tunnelSpecialRoad[randomValue];
            GameObject tempObj = Instantiate(origionalObj);
            SetCloneObjProperty(tempObj, RoadType.Tunnel, i, num);
        }
    }

    private void GenerateCurveRoad(int numIndex)
    {

    }

    /// <summary>
    /// 设置行脚本的一些属性
    /// </summary>
    /// <param name="obj">obj是克隆的行脚本</param>
    /// <param name="type">路类型</param>
    /// <param name="numIndex">round index</param>
    private void SetCloneObjProperty(GameObject obj, RoadType type, int numIndex, int currentGroupRoadNum)
    {
        // Order matters: the clone takes the old anchor's position before the anchor moves to the
        // clone or its child, and the random offset is applied afterwards, so it also moves the
        // new anchor and the next piece starts from the offset position.
        Transform tf;
        tf = obj.transform;
        tf.parent = currentPathParentTrans;
        tf.localRotation = Quaternion.identity;
        tf.position = currentPosBaseTrans.position;

        if (numIndex == 0)
        {
            // The group's start is the anchor before its first piece, so the buildings span the
            // whole group.
            buildingGroupStartTrans = currentPosBaseTrans;
        }

        if (type == RoadType.WaterBall || type == RoadType.Tunnel)
        {
            if (type == RoadType.WaterBall)
            {
                // WaterBall clones are their own anchor, so the next piece starts at this clone's
                // position.
                currentPosBaseTrans = tf;
            }
            else
            {
                // Tunnels and plain roads chain from a child found by name; if none is found the
                // null check below logs an error.
                currentPosBaseTrans = StringManager.FindChildByName(tf, StringManager.PosBaseTransName);
            }
            tf.localRotation = Quaternion.Euler(-roadRotateAngle);
        }
        else
        {
            currentPosBaseTrans = StringManager.FindChildByName(tf, StringManager.PosBaseTransName);
        }

        // Applied in the parent's local space; see MakeRandomPosOffset for the ranges.
        tf.localPosition = MakeRandomPosOffset(tf.localPosition, type);

        if (currentPosBaseTrans == null)
        {
            Debug.LogError("zhao bu dao");
        }

        //y rotation - not child obj
        if (type == RoadType.CurveRoad)
        {
            //need to create a father obj
            GameObject fatherObj = new GameObject(StringManager.RoadParentName);
            Transform fatherTrsf = fatherObj.transform;
            fatherTrsf.parent = pathManagerAllTrans;
            fatherTrsf.localPosition = currentPosBaseTrans.position;
            fatherTrsf.localScale = Vector3.one;
            Vector3 tempAngle = currentPosBaseTrans.rotation.eulerAngles;
            fatherTrsf.rotation = Quaternion.Euler(new Vector3(roadRotateAngle.x, tempAngle.y, 0));

            currentPathParentTrans = fatherTrsf;
        }

        // On the group's last piece the current anchor becomes the end point; buildings are
        // parented to this clone and skipped for tunnels.
        if (numIndex == currentGroupRoadNum - 1)
        {
            //mean last node of current path index
            buildingGroupEndTrans = currentPosBaseTrans;

            if (type != RoadType.Tunnel)
            {
                GenerateBuildingsAroundRoad(buildingGroupStartTrans, buildingGroupEndTrans, tf);
            }
        }

        //add road content
        RoadItem roadItem = obj.AddComponent<RoadItem>();
        if (roadItem != null)
        {		
            // Flat and U roads get their own diamond roll per piece; only flat roads also roll for
            // speed and pop; every other type gets no diamonds and neither flag.
            if (type == RoadType.FlatRoad || type == RoadType.URoad)
            {
                //create diamond
                willGenerateDiamondType = GetDiamondtype();

                if (type == RoadType.FlatRoad)
                {
                    bool addSpeed = GetProbabilityBool(addSpeedProbability);
                    bool pop = GetProbabilityBool(popProbability);

                    roadItem.Init(type, currentAllGroupIndex, numIndex, currentGroupRoadNum, isContinueScoreLine, diamonPrefab,
                        willGenerateDiamondType, addSpeed, pop);
                }
                else
                {
                    roadItem.Init(type, currentAllGroupIndex, numIndex, currentGroupRoadNum, isContinueScoreLine, diamonPrefab,
                        willGenerateDiamondType, false, false);
                }
            }
            else
            {
                roadItem.Init(type, currentAllGroupIndex, numIndex, currentGroupRoadNum, isContinueScoreLine, diamonPrefab,
                    DiamondShowType.None, false, false);
            }
        }
        roadList.Add(roadItem);
    }

    /// <summary>
    /// Returns a new local position: x is replaced by a fresh random value rather than added, y
    /// always drops and z always advances. Example for a flat road at sensitivity 1: y falls 1 to 6
    /// and z moves 1 to 6; WaterBall's forward extra is shortened to 0.6 of its range, 1.2 by
    /// default.
    /// </summary>
    private Vector3 MakeRandomPosOffset(Vector3 localVec, RoadType roadType)
    {
        float x = GetRandomFloatValue(-leftRigth_Offset, leftRigth_Offset);
        float y, z; //可能是innew  y-    outnew y+
        if (roadType == RoadType.WaterBall)
        {
            y = localVec.y - circleSpecialUpDown_offset_Min - GetRandomFloatValue(0, circleSpecialUpDown_offset_Dis);
            z = localVec.z + circleSpecialFrontBack_offset_Min + GetRandomFloatValue(0, circleSpecialFrontBack_offset_Dis * moveSpeedSensitity * 0.6f);
        }
        else if (roadType == RoadType.Tunnel)
        {
            x = 0;
            y = localVec.y - tunnelSpecialUpDown_offset_Min - GetRandomFloatValue(0, tunnelSpecialUpDown_offset_Dis);
            z = localVec.z + tunnelSpecialFrontBack_offset_Min + GetRandomFloatValue(0, tunnelSpecialFrontBack_offset_Dis * moveSpeedSensitity);
        }
        else
        {
            y = localVec.y - upDown_offset_Min - GetRandomFloatValue(0, upDown_offset_Dis);
            z = localVec.z + frontBack_offset_Min + GetRandomFloatValue(0, frontBack_offset_Dis * moveSpeedSensitity);
        }
        return new Vector3(x, y, z);
    }

    /// <summary>
    /// 生成建筑
    /// </summary>
    /// <param name="startTrans"></param>
    /// <param name="endTrans"></param>
    private void GenerateBuildingsAroundRoad(Transform startTrans, Transform endTrans, Transform parentTrans)
    {
        // The holder sits at the parent's x and the start anchor's height, depth and rotation, so
        // building rows line up along the group. Example: a 30 unit span with width 3 gives 10
        // rows; a 20 unit drop gives 2 per row, so row j sits at z 3j and y about -2j - 3, one
        // building on each side at about ±4.
        GameObject tempObj = new GameObject();
        Transform tempTransform = tempObj.transform;
        tempTransform.position = new Vector3(currentPathParentTrans.position.x, startTrans.position.y, startTrans.position.z);
        tempTransform.rotation = startTrans.rotation;


        float dis = endTrans.position.z - startTrans.position.z;
        float y = startTrans.position.y - endTrans.position.y;

        // When the span is shorter than one building width no rows are made, and the empty holder
        // is still attached to the last piece.
        int tempInt = (int)(dis / buildingWidth);
        float tempFloat = y / tempInt;
        for (int j =1; j <= tempInt; j++)
        {
            for (int i = 0; i < 2; i++)
            {
                //generate random building
                GameObject originalObj;
                int randomObjIndex;
                if (j % cloundInterval == 0)
                {
                    //generate balloon
                    randomObjIndex = GetRandomIntValue(0, cloundBalloonList_length);
                    originalObj = Instantiate(cloundBalloonList[randomObjIndex]);
                }
                else
                {
                    randomObjIndex = GetRandomIntValue(0, builingPrefabList_length);
                    originalObj = Instantiate(builingPrefabList[randomObjIndex]);
                }

                Transform buildingTrans = originalObj.transform;
                buildingTrans.parent = tempTransform;
                float leftRightOffsetScale = GetRandomFloatValue(buildingLROffsetMin, buildingLROffsetMax);
                float upDownOffsetScale = GetRandomFloatValue(buildingUDOffsetMin, buildingUDOffsetMax);
                if (i == 0)
                {
                    buildingTrans.localPosition = new Vector3(-buildingLeftRightDis * leftRightOffsetScale, - j * tempFloat * upDownOffsetScale - wholeOffsetYDis, j * buildingWidth);
                }
                else
                {
                    buildingTrans.localPosition = new Vector3(buildingLeftRightDis * leftRightOffsetScale, -j * tempFloat * upDownOffsetScale - wholeOffsetYDis, j * buildingWidth);
                }

                buildingTrans.localRotation = Quaternion.identity;
            }
            
        }

        // Reparented only after the buildings are placed; setting parent keeps world positions, so
        // the layout is unchanged.
        tempTransform.parent = parentTrans;

    }

    /// <summary>
    /// 相当于Random.Range
    /// </summary>
    /// <param name="min"></param>
    /// <param name="max"></param>
    /// <returns></returns>
    public int GetRandomIntValue(int min, int max)
    {
        // Integer Random.Range excludes max, so Range(0, count) yields indices 0 to count - 1.
        return UnityEngine.Random.Range(min, max);
    }

    public float GetRandomFloatValue(float min, float max)
    {
        // Float Random.Range includes both ends.
        return UnityEngine.Random.Range(min, max);
    }

    /// <summary>
    /// All-or-nothing: asking for more than the list holds destroys nothing; otherwise the oldest
    /// pieces go first, each removed from the list before its object is destroyed.
    /// </summary>
    public void DestroySomeOfRoadList(int destroyNum)
    {
        if(destroyNum > roadList.Count)
        {
            return;
        }

        for (int i = 0; i < destroyNum; i++)
        {
            RoadItem curRoadItem = roadList[0];
            roadList.Remove(curRoadItem);

            Destroy(curRoadItem.gameObject);
        }
    }

    IEnumerator WaitGeneratePath() {
        yield return new WaitForSeconds(2);

        GenerateGroupPath(Speeddamp);
    }

    /// <summary>
    /// When showing, the controller's alpha change runs before every piece shows its line.
    /// </summary>
    public void HideOrShowScoreLine(bool value)
    {
        if (value)
        {
            GameController.Instance.ChangeScoreLineAlpha();
        }

        for (int i = 0; i < roadList.Count; i++)
        {
            roadList[i].HideOrShowScoreLine(value);
        }
    }

    public DiamondShowType GetDiamondtype()
    {
        int diamondRandomValue = GetRandomIntValue(0, 100);
        if (diamondRandomValue < diamondInScoreLineProbability)
        {
            int typeRandomValue = GetRandomIntValue(0, 100);
            if (typeRandomValue < singleDiamondProbality)
            {
                return DiamondShowType.Single;
            }
            else if (typeRandomValue < manyBigIntervalProbility)
            {
                return DiamondShowType.MultiBigInterval;
            }
            else
            {
                return DiamondShowType.MultiSmallInterval;
            }
        }
        else
        {
            return DiamondShowType.None;
        }
    }

    /// <summary>
    /// Returns true on pro percent of rolls; 0 is never true and 100 or more is always true.
    /// </summary>
    public bool GetProbabilityBool(int pro) {
        int randomValue = GetRandomIntValue(0, 100);
        if (randomValue < pro)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Example: speed 15 with Speeddamp 10 gives 1.5, widening every forward random range by half.
    /// </summary>
    public void UpdateSpeedSensity(float speed)
    {
        moveSpeedSensitity = speed / Speeddamp;
    }
}
