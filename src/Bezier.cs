using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Bezier : MonoBehaviour
{
    public Transform[] controlPoints;
    private int curveCount;

    public int SEGMENT_COUNT = 50;

    List<Vector3> pathPointArray = new List<Vector3>();

    // Start is called before the first frame update
    void Start()
    {
        // Each cubic curve uses four control points, and neighbouring curves share an end point,
        // so three new points per curve after the first point are needed; leftover points are
        // ignored.
        curveCount = (controlPoints.Length - 1) / 3;
        Init();
    }

    // Update is called once per frame
    void Update()
    {
    }

	public List<Vector3> GetPathPoints()
	{
        return this.pathPointArray;
	}

    void Init()
    {
        for (int i = 0; i < curveCount; i++)      //遍历每个曲线（2段线）
        {
            // j starts at 1 so the shared start point of each curve is not added twice; t runs
            // 1/SEGMENT_COUNT..1, e.g. 0.02..1.0 for 50.
            for (int j = 1; j <= SEGMENT_COUNT; ++j)//对控制点进行插点，填满整个曲线，SEGMENT_COUNT越大，曲线越顺滑
            {
                float t = j / (float) SEGMENT_COUNT;
                int nodeIndex = i * 3;
                Vector3 pixel = CalculateCubicBezierPoint(t, controlPoints[nodeIndex].position, 
                    controlPoints[nodeIndex + 1].position, controlPoints[nodeIndex + 2].position, controlPoints[nodeIndex + 3].position);
                pathPointArray.Add(pixel);
            }
        }
    }

    void UpdateDrawCurve()//遍历每个曲线（2段线）
    {
        for (int i = 0; i < curveCount; i++)      //遍历每个曲线（2段线）
        {
            for (int j = 1; j <= SEGMENT_COUNT; ++j)//对控制点进行插点，填满整个曲线，SEGMENT_COUNT越大，曲线越顺滑
            {
                float t = j / (float)SEGMENT_COUNT;
                int nodeIndex = i * 3;
                Vector3 pixel = CalculateCubicBezierPoint(t, controlPoints[nodeIndex].position,
                    controlPoints[nodeIndex + 1].position, controlPoints[nodeIndex + 2].position, controlPoints[nodeIndex + 3].position);
                // Overwrites in place at the same index Init used, so Init must have run and
                // SEGMENT_COUNT and controlPoints must not have changed since.
                pathPointArray[i * SEGMENT_COUNT + j - 1] = pixel;
            }
        }
    }

    /// <summary>
    /// Quadratic form (1-t)^2*P0 + 2t(1-t)*P1 + t^2*P2; at t=0.5 the weights are 0.25, 0.5 and
    /// 0.25.
    /// </summary>
    public Vector3 BezierCurve(Vector3 P0, Vector3 P1, Vector3 P2, float t) //二次贝塞尔
    {
        Vector3 B = Vector3.zero;
        float t0 = (1 - t) * (1 - t);
        float t1 = t * (1 - t);
        float t2 = t * t;
        B = P0 * t0 + 2 * t1 * P1 + t2 * P2;
        return B;
    }
    //立方贝塞尔曲线通用方程, b0 -起点, b3-终点, b1, b2-分别两个控制点
    public Vector3 CalculateCubicBezierPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3)
    {
        float u = 1 - t;
        float tt = t * t;
        float uu = u * u;
        float uuu = uu * u;
        float ttt = tt * t;

        // Bernstein weights sum to 1 for any t, e.g. t=0.5 gives 0.125, 0.375, 0.375 and 0.125.
        Vector3 p = uuu * p0;
        p += 3 * uu * t * p1;
        p += 3 * u * tt * p2;
        p += ttt * p3;
        return p;
    }
}
