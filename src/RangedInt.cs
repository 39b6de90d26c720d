/*
 * Serializable int range whose constructor orders the bounds.
 */
using System;
using UnityEngine;

[Serializable]
public struct RangedInt
{
    public int minValue;
    public int maxValue;

    public RangedInt(int min, int max)
    {
        minValue = Math.Min(min, max);
        maxValue = Math.Max(min, max);
    }

    public int Random(bool maxInclusive = false)
    {
        // Random.Range excludes an int maximum, so on 1..3 this gives 1 or 2, or 1 to 3 with
        // maxInclusive.
        int upperBound = maxValue + (maxInclusive ? 1 : 0);
        return UnityEngine.Random.Range(minValue, upperBound);
    }
}
