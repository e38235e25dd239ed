/*
 * Builds one tunnel segment. Start gives it a random color and keeps two different random
 * flat-ground objects, placed at flatTransFirst and flatTrans, destroying the others.
 * SetObstacleAndDiamond fills the length between tunnelStartPoint and tunnelEndPoint with rings
 * spaced according to speed. Each ring slot is spawned one radius below the tunnel axis and then
 * rotated around the z axis to spread around the wall. SetDiamond instead lays one of five
 * single-file diamond patterns whose angle changes along z. Every spawned object is parented to
 * tunnelEndPoint, and every random index comes from GetRandomIntIndexValue, whose upper bound is
 * excluded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TunnelSetting : MonoBehaviour
{
    /// <summary>
    /// 平底的地形预制体
    /// </summary>
    public List<GameObject> flatPreList;

    /// <summary>
    /// 水球预制体
    /// </summary>
    public GameObject diamonPrefab;


    /// <summary>
    /// 地形transform
    /// </summary>
    public Transform flatTrans;
    public Transform flatTransFirst;

    /// <summary>
    /// 隧道物体transform
    /// </summary>
    public Transform tunneltrans;

    /// <summary>
    /// 颜色数组
    /// </summary>
    public Color[] colorTunnel;

    /// <summary>
    /// 地形敏感度
    /// </summary>
    public float tunnelDisFlatSensitity = 0.8f;

    /// <summary>
    /// 生成水球的起点
    /// </summary>
    public Transform tunnelStartPoint;

    /// <summary>
    /// 生成水球的终点
    /// </summary>
    public Transform tunnelEndPoint;

    /// <summary>
    /// 生成水球的隧道半径
    /// </summary>
    public float rediusTunnel = 3;

    /// <summary>
    /// 生成每个物体的z轴间距
    /// </summary>
    public float zDisInterval = 4;

    /// <summary>
    /// 生成物体的最小速度
    /// </summary>
    public float speedMin = 20;

    /// <summary>
    /// 围绕隧道一圈生成物体的角度
    /// </summary>
    public float rotateAroundZAngle = 60;

    /// <summary>
    /// 隧道一圈生成物体个数
    /// </summary>
    public int everyAroundObsNum = 3;

    /// <summary>
    /// 超级奖励概率
    /// </summary>
    public int superAwardProbability = 15;

    /// <summary>
    /// 隧道一圈生成障碍物概率
    /// </summary>
    public int everyAroundObstacleProbability = 55;

    /// <summary>
    /// 每一圈为空的概率
    /// </summary>
    public int emptyOccurDiamondProbility = 50;

    /// <summary>
    /// 障碍物预制体列表
    /// </summary>
    private List<GameObject> obstacleList;
    private List<GameObject> tunnelDoorList;

    /// <summary>
    /// 障碍物物体的长度
    /// </summary>
    private int obstacleLength;

    /// <summary>
    /// 每布字符圈的小球数量
    /// </summary>
    public int diaAllNum = 50;


    private void Start()
    {

        // Color is picked before the flat objects are chosen; the two steps are independent.
        this.ChangeShaderColor();
        this.ChangeTunnel_Flat();
    }

    private void Update()
    {
    }



    /// <summary>
    /// 隧道颜色修改
    /// </summary>
    public void ChangeShaderColor()
    {
        MeshRenderer mr = this.tunneltrans.GetComponent<MeshRenderer>();
        // Writing through material changes this renderer's own material instance, not the shared
        // asset.
        if (mr != null && this.colorTunnel.Length > 0)
        {
            int index = this.GetRandomIntIndexValue(0, this.colorTunnel.Length);
            mr.material.color = this.colorTunnel[index];
        }
    }

    /// <summary>
    /// 隧道地形Flat修改
    /// </summary>
    public void ChangeTunnel_Flat()
    {
        // With zero or one entry nothing changes. This guard also makes sure the reroll loop below
        // can find two different indices and stop.
        if (this.flatPreList.Count > 1)
        {
            int indexFirst = this.GetRandomIntIndexValue(0, this.flatPreList.Count);
            int indexEnd = this.GetRandomIntIndexValue(0, this.flatPreList.Count);
            // Rerolls until the second index differs from the first, so two distinct flats stay.
            while (indexEnd == indexFirst)
            {
                indexEnd = this.GetRandomIntIndexValue(0, this.flatPreList.Count);
            }
            for (int i = 0; i < this.flatPreList.Count; i++)
            {
                if (i == indexFirst || i == indexEnd)
                {
                    GameObject platGO = this.flatPreList[i];
                    platGO.SetActive(true);
                    if (i == indexEnd)
                    {
                        this.flatPreList[indexEnd].transform.position = this.flatTrans.position;
                    }
                    else
                    {
                        this.flatPreList[indexFirst].transform.position = this.flatTransFirst.position;
                    }
                }
                else
                {
                    // Destroyed entries remain in the list as destroyed references; the list
                    // itself is not shortened.
                    UnityEngine.Object.Destroy(this.flatPreList[i].gameObject);
                }
            }
        }

    }

    /// <summary>
    /// 隧道障碍门修改
    /// </summary>
    public void ChangeTunnel_Door()
    {

    }
    public void SetObstacleAndDiamond(float speed)
    {
        // Speeds below speedMin are raised to it, which also keeps the ring spacing above zero for
        // positive inputs.
        if (speed < this.speedMin)
        {
            speed = this.speedMin;
        }
        // Example: speed 20 with sensitivity 0.8 moves the tunnel 16 units forward.
        this.tunneltrans.position += Vector3.forward * speed * this.tunnelDisFlatSensitity;
        float tunnelLength = this.tunnelEndPoint.position.z - this.tunnelStartPoint.position.z;
        // Ring count is length divided by spacing. Example: length 400, interval 4 and speed 20
        // give 400 / 80 = 5, and the loop below then places rings only at i = 2..4.
        int num = (int)(tunnelLength / (this.zDisInterval * speed));
        // One roll covers the whole call, so every ring is all diamonds when the roll is under
        // superAwardProbability (15 of the 100 values by default).
        int numRan = this.GetRandomIntIndexValue(0, 100);
        for (int i = 2; i <= num - 1; i++)
        {
            //小球的位置
            Vector3 vec = new Vector3(this.tunnelStartPoint.position.x, this.tunnelStartPoint.position.y, this.tunnelStartPoint.position.z + i * this.zDisInterval * speed);
            //小球的局部各置
            Vector3 targetPosAroundZ = new Vector3(vec.x, vec.y - this.rediusTunnel, vec.z);
            // k flips sign on each slot and value steps 0, 1, 1, 2, 2. With three slots and 60
            // degrees, the angles are 0, +60 and -60, fanning out from the bottom on alternating
            // sides.
            int k = 1;
            if (numRan < this.superAwardProbability)
            {
                for (int j = 0; j < this.everyAroundObsNum; j++)
                {
                    k *= (-1);
                    int value;
                    if (j % 2 == 0)
                    {
                        value = j / 2;
                    }
                    else
                    {
                        value = (j + 1) / 2;
                    }
                    GameObject diamon = GameObject.Instantiate(diamonPrefab);
                    if (diamon != null)
                    {
                        diamon.transform.position = targetPosAroundZ;
                        // Rotating around the axis point vec moves the object along the tunnel
                        // wall while keeping its distance rediusTunnel from the axis.
                        diamon.transform.RotateAround(vec, Vector3.forward, this.rotateAroundZAngle * value * k);
                        diamon.transform.parent = this.tunnelEndPoint;
                    }
                }
                // Super-award rings skip the obstacle mix below.
                continue;
            }
            int obstacleCount = 0;
            for (int j = 0; j < this.everyAroundObsNum; j++)
            {
                k *= (-1);
                int value;
                if (j % 2 == 0)
                {
                    value = j / 2;
                }
                else
                {
                    value = (j + 1) / 2;
                }
                GameObject go = null;
                // Range(1, 5) gives 1..4: values 1 and 2 (half the time) try an obstacle, 3 gives
                // a diamond and 4 leaves the slot empty.
                int numro = this.GetRandomIntIndexValue(1, 5);
                if (numro <= 2)
                {
                    // Caps obstacles at one fewer than the slot count, so with three slots at most
                    // two are obstacles and one slot stays passable.
                    if (obstacleCount == this.everyAroundObsNum - 1)
                    {
                        go = null;
                    }
                    else
                    {
                        obstacleCount++;
                        // The obstacle index is drawn from 0 up to obstacleLength, with the upper
                        // bound excluded.
                        go = GameObject.Instantiate(this.obstacleList[this.GetRandomIntIndexValue(0, this.obstacleLength)]);
                    }
                }
                else if (numro <= 3)
                {
                    go = GameObject.Instantiate(diamonPrefab);
                }
                if (go != null)
                {
                    go.transform.position = targetPosAroundZ;
                    go.transform.RotateAround(vec, Vector3.forward, this.rotateAroundZAngle * value * k);
                    go.transform.parent = this.tunnelEndPoint;
                }
            }
        }
    }

    public void SetDiamond()
    {
        // Each of the five patterns has an equal chance.
        int num = UnityEngine.Random.Range(0, 5);
        switch (num)
        {
            case 0:
                {
                    this.DiamondShape1();
                    break;
                }
            case 1:
                {
                    this.DiamondShape2();
                    break;
                }
            case 2:
                {
                    this.DiamondShape3();
                    break;
                }
            case 3:
                {
                    this.DiamondShape4();
                    break;
                }
            case 4:
                {
                    this.DiamondShape5();
                    break;
                }
        }

    }

    /// <summary>
    /// 形状1
    /// </summary>
    private void DiamondShape1()
    {
        int diaAllNum = this.diaAllNum;
        // With diaAllNum 50 this is 10π/50 ≈ 0.63 rad per index, so the cosine completes one cycle
        // every 10 diamonds.
        float angle = Mathf.PI * 10 / diaAllNum;
        // Swing amplitude: 60 × 1.4 = 84 degrees each side of the bottom.
        float angleAroundZ = rotateAroundZAngle * 1.4f;
        // Splits the length into diaAllNum - 1 gaps; for example, length 490 with 50 gives a
        // spacing of 10. If diaAllNum is below 5 the loop below places nothing.
        float zposLength = (tunnelEndPoint.position.z - tunnelStartPoint.position.z) / (diaAllNum - 1);
        // Indices 3..diaAllNum-2 leave the ends clear; with 50 that is 46 diamonds.
        for (int i = 3; i <= (diaAllNum - 2); i++)
        {
            //小球的位置
            Vector3 vec = new Vector3(this.tunnelStartPoint.position.x, this.tunnelStartPoint.position.y, this.tunnelStartPoint.position.z + i * zposLength);
            //小球的局部各置
            Vector3 targetPosAroundZ = new Vector3(vec.x, vec.y - rediusTunnel, vec.z);
            GameObject diamon = GameObject.Instantiate(diamonPrefab);
            if (diamon != null)
            {
                diamon.transform.position = targetPosAroundZ;
                diamon.transform.RotateAround(vec, Vector3.forward, angleAroundZ * Mathf.Cos(angle * i));
                diamon.transform.parent = this.tunnelEndPoint;
            }
        }
    }

    /// <summary>
    /// 形状2
    /// </summary>
    private void DiamondShape2()
    {
        int diaAllNum = this.diaAllNum;
        float angle = Mathf.PI * 10 / diaAllNum;
        float angleAroundZ = rotateAroundZAngle * 1.4f;
        float zposLength = (tunnelEndPoint.position.z - tunnelStartPoint.position.z) / (diaAllNum - 1);
        for (int i = 3; i <= (diaAllNum - 2); i++)
        {
            // These fixed index gaps (8–11, 25–29, 40–43, 13 indices in all) do not scale with
            // diaAllNum. With 50 they leave 33 diamonds in four runs.
            if ((i >= 8 && i <= 11) || (i >= 25 && i <= 29) || (i >= 40 && i <= 43))
            {
                continue;
            }
            //小球的位置
            Vector3 vec = new Vector3(this.tunnelStartPoint.position.x, this.tunnelStartPoint.position.y, this.tunnelStartPoint.position.z + i * zposLength);
            //小球的局部各置
            Vector3 targetPosAroundZ = new Vector3(vec.x, vec.y - rediusTunnel, vec.z);
            GameObject diamon = GameObject.Instantiate(diamonPrefab);
            if (diamon != null)
            {
                diamon.transform.position = targetPosAroundZ;
                diamon.transform.RotateAround(vec, Vector3.forward, (angleAroundZ * Mathf.Cos(angle * i)));
                diamon.transform.parent = this.tunnelEndPoint;
            }
        }
    }


    /// <summary>
    /// 形状3
    /// </summary>
    private void DiamondShape3()
    {
        int diaAllNum = this.diaAllNum;
        // 4π/50 per index gives two full cycles over 50, a slower wave than shapes 1 and 2.
        float angle = Mathf.PI * 4 / diaAllNum;
        float angleAroundZ = rotateAroundZAngle * 1.4f;
        float zposLength = (tunnelEndPoint.position.z - tunnelStartPoint.position.z) / (diaAllNum - 1);
        for (int i = 3; i <= (diaAllNum - 2); i++)
        {
            //小球的位置
            Vector3 vec = new Vector3(this.tunnelStartPoint.position.x, this.tunnelStartPoint.position.y, this.tunnelStartPoint.position.z + i * zposLength);
            //小球的局部各置
            Vector3 targetPosAroundZ = new Vector3(vec.x, vec.y - rediusTunnel, vec.z);

            GameObject diamon = GameObject.Instantiate(diamonPrefab);
            if (diamon != null)
            {
                diamon.transform.position = targetPosAroundZ;
                diamon.transform.RotateAround(vec, Vector3.forward, angleAroundZ * Mathf.Cos(angle * i));
                diamon.transform.parent = this.tunnelEndPoint;
            }
        }
    }

    /// <summary>
    /// 形状4
    /// </summary>
    private void DiamondShape4()
    {
        int diaAllNum = this.diaAllNum;
        // Amplitude: 60 × 1.5 = 90 degrees.
        float angleAroundZ = rotateAroundZAngle * 1.5f;
        int numMv = 5;
        // Uses the literal 50 rather than diaAllNum: 90 / (50 / 20) = 36 degrees per step.
        float changeAngle = angleAroundZ / (50f / (numMv * 4));
        float angleTem = 0;
        float zposLength = (tunnelEndPoint.position.z - tunnelStartPoint.position.z) / (diaAllNum - 1);
        int k = 1;
        for (int i = 3; i <= (diaAllNum - 2); i++)
        {
            // This forms a triangle wave. Steps go 36, 72, then 108 is clamped to 90 and the
            // direction reverses, followed by 54, 18, -18, -54, then clamping at -90 and reversing
            // again.
            angleTem += (changeAngle) * k;
            if (angleTem >= angleAroundZ)
            {
                angleTem = angleAroundZ;
                k *= (-1);
            }
            if (angleTem <= -angleAroundZ)
            {
                k *= (-1);
                angleTem = -angleAroundZ;
            }
            Debug.Log("angleTem:" + angleTem);
            //小球的位置
            Vector3 vec = new Vector3(this.tunnelStartPoint.position.x, this.tunnelStartPoint.position.y, this.tunnelStartPoint.position.z + i * zposLength);
            //小球的局部各置
            Vector3 targetPosAroundZ = new Vector3(vec.x, vec.y - rediusTunnel, vec.z);

            GameObject diamon = GameObject.Instantiate(diamonPrefab);
            if (diamon != null)
            {
                diamon.transform.position = targetPosAroundZ;
                diamon.transform.RotateAround(vec, Vector3.forward, angleTem);
                diamon.transform.parent = this.tunnelEndPoint;
            }
        }
    }


    /// <summary>
    /// 形状5
    /// </summary>
    private void DiamondShape5()
    {
        int diaAllNum = this.diaAllNum;
        float angle = Mathf.PI * 10 / diaAllNum;
        // Starts the envelope at 60 × 0.4 = 24 degrees.
        float angleAroundZ = rotateAroundZAngle * 0.4f;
        float zposLength = (this.tunnelEndPoint.position.z - this.tunnelStartPoint.position.z) / (diaAllNum - 1);
        bool isUp = true;
        for (int i = 3; i <= (diaAllNum - 2); i++)
        {
            if (isUp)
            {
                // Grows by 10% a step until it reaches 90 degrees (about 14 steps from 24), then
                // shrinks back to 24. This swelling envelope scales the cosine wave below.
                angleAroundZ *= 1.1f;
                if (angleAroundZ >= this.rotateAroundZAngle * 1.5f)
                {
                    angleAroundZ = this.rotateAroundZAngle * 1.5f;
                    isUp = false;
                }
            }
            else
            {
                angleAroundZ /= 1.1f;
                if (angleAroundZ <= this.rotateAroundZAngle * 0.4f)
                {
                    angleAroundZ = this.rotateAroundZAngle * 0.4f;
                    isUp = true;
                }
            }
            //小球的位置
            Vector3 vec = new Vector3(this.tunnelStartPoint.position.x, this.tunnelStartPoint.position.y, this.tunnelStartPoint.position.z + i * zposLength);
            //小球的局部各置
            Vector3 targetPosAroundZ = new Vector3(vec.x, vec.y - this.rediusTunnel, vec.z);

            GameObject diamon = GameObject.Instantiate(this.diamonPrefab);
            if (diamon != null)
            {
                diamon.transform.position = targetPosAroundZ;
                diamon.transform.RotateAround(vec, Vector3.forward, angleAroundZ * Mathf.Cos(angle * i));
                diamon.transform.parent = this.tunnelEndPoint;
            }
        }
    }


    /// <summary>
    /// 取值min  到  max-1之间
    /// </summary>
    /// <param name="min"></param>
    /// <param name="max"></param>
    /// <returns></returns>
    private int GetRandomIntIndexValue(int min, int max)
    {
        // The integer overload returns min up to max - 1; if min equals max it returns min.
        return UnityEngine.Random.Range(min, max);
    }
}
