/*
 * Serializable float range whose constructor orders the bounds, so (3, 1) stores 1..3.
 */
using System;
using UnityEngine;

[Serializable]
public struct RangedFloat
{
    public float minValue;
    public float maxValue;

    public RangedFloat(float min, float max)
    {
        minValue = Math.Min(min, max);
        maxValue = Math.Max(min, max);
    }

    public float Random()
    {
        return UnityEngine.Random.Range(minValue, maxValue);
    }

    /// <summary>
    /// Lerp clamps t to 0..1, while LerpUnclamped extrapolates: t = 2 on 1..3 gives 5.
    /// </summary>
    public float Lerp(float t)
    {
        return Mathf.Lerp(minValue, maxValue, t);
    }

    public float LerpUnclamped(float t)
    {
        return Mathf.LerpUnclamped(minValue, maxValue, t);
    }

    public float SmoothStep(float t)
    {
        return Mathf.SmoothStep(minValue, maxValue, t);
    }
}
