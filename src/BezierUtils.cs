using UnityEngine;

public class BezierUtils
{
    /// <summary>
    /// Despite the name, this is a quadratic Bezier: (1-t)²p0 + 2(1-t)t·p1 + t²p2. At t=0.5 it
    /// gives 0.25p0 + 0.5p1 + 0.25p2.
    /// </summary>
    public static Vector3 CalculateCubicBezierPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2)
    {
        float u = 1.0f - t;

        float tt = t * t;
        float uu = u * u;

        Vector3 p = uu * p0;
        p += 2.0f * u * t * p1;
        p += tt * p2;
        return p;

    }

    /// <summary>
    /// 获取二次贝塞尔曲线的点
    /// </summary>
    public static Vector3[] GetBeizerList(Vector3 startPoint, Vector3 controlPoint, Vector3 endPoint, int segmentNum)
    {
        // Samples start at t=1/segmentNum, so startPoint itself is never included and the last
        // entry equals endPoint. segmentNum=4 gives t = 0.25, 0.5, 0.75, 1. A segmentNum of 0
        // returns an empty array.
        Vector3[] path = new Vector3[segmentNum];
        for (int i = 1; i <= segmentNum; i++)
        {
            Vector3 point = CalculateCubicBezierPoint(i / (float)segmentNum, startPoint, controlPoint, endPoint);
            path[i - 1] = point;
        }
        return path;
    }

    /// <summary>
    /// Closed-form antiderivative of a quadratic Bezier's speed, using x and y only, so z is
    /// ignored. When the curve is a straight line, curveMidValue1 is 0 and the result divides by
    /// zero.
    /// </summary>
    public static float CalculateCalculusValue(float t, Vector3 vecA, Vector3 vecB, Vector3 vecC)
    {
        Vector3 vecQuadratic = vecA + vecC - 2 * vecB;
        Vector3 vecLinear = 2 * (vecB - vecA);

        float curveMidValue1 = 4 * (vecQuadratic.x * vecQuadratic.x + vecQuadratic.y * vecQuadratic.y);
        float curveMidValue2 = 4 * (vecQuadratic.x * vecLinear.x + vecQuadratic.y * vecLinear.y);
        float curveMidValue3 = vecLinear.x * vecLinear.x + vecLinear.y * vecLinear.y;

        float curveMidValue4 = Mathf.Sqrt(curveMidValue1);
        float curveMidValue5 = 2.0f * curveMidValue1 * t + curveMidValue2;
        float curveMidValue6 = 2.0f * curveMidValue4 * Mathf.Sqrt(curveMidValue1 * t * t + curveMidValue2 * t + curveMidValue3);
        float curveMidValue7 = 8.0f * curveMidValue1 * curveMidValue4;

        float calculusValue = (curveMidValue6 * curveMidValue5 - (curveMidValue2 * curveMidValue2 - 4.0f * curveMidValue1 * curveMidValue3) *
            Mathf.Log(curveMidValue6 + curveMidValue5)) / curveMidValue7;

        return calculusValue;
    }

    public static float GetCurveLenght(Vector3 vecA, Vector3 vecB, Vector3 vecC)
    {
        // Arc length is the difference of the antiderivative between t=0 and t=1. Abs keeps it
        // positive whichever order the terms come out.
        return Mathf.Abs(CalculateCalculusValue(0, vecA, vecB, vecC) - CalculateCalculusValue(1, vecA, vecB, vecC));
    }
}
