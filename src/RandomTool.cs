using UnityEngine;

/// <summary>
/// Re-seeds Unity's global Random after each draw with an incrementing seed. This affects every
/// other user of UnityEngine.Random.
/// </summary>
public class RandomTool 
{
    /// <summary>
    /// The starting seed is itself drawn from an unseeded Random, between 1000 and 1999.
    /// </summary>
    private static int _seed = Random.Range(1000 , 2000);
    public static int Range(int min, int max)
    {
        int result = Random.Range(min ,max);
        _seed++;
        _seed = _seed >= int.MaxValue ? 1000 : _seed;
        Random.InitState(_seed);
        return result;
    }

    /// <summary>
    /// Chances are weights summing to totalDivisor, e.g. {30,70}: a roll of 1..30 gives 0 and
    /// anything above 30 gives 1. A roll beyond the total falls back to 0.
    /// </summary>
    public static int ReturnResultIndex(float[] chanceArr, int totalDivisor = 100)
    {
        int length = chanceArr.Length;
        float resultChance = RandomTool.Range(0f, totalDivisor) + 1f;
        for (int i = 0; i < length; i++)
        {
            float rangMin = 0;
            for (int j = 0; j < i; j++)
            {
                rangMin += chanceArr[j];
            }

            float rangMax = 0;
            for (int j = 0; j < i + 1; j++)
            {
                rangMax += chanceArr[j];
            }

            if (resultChance > rangMin && resultChance <= rangMax) //判断得到的随机数在这个数组的值之间，则表示在此数组元素的概率命中
            {
                return i;
            }
        }
        return 0;
    }

    public static float Range(float min, float max)
    {
        float result = Random.Range(min, max);
        _seed++;
        _seed = _seed >= int.MaxValue ? 1000 : _seed;
        Random.InitState(_seed);
        return result;
    }
}
