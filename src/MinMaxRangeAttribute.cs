/*
 * Attribute holding a float range and a step. Both constructors order the bounds, so (5, 2) gives
 * Min 2 and Max 5, and int arguments are stored as floats.
 */
using System;
using UnityEngine;

public class MinMaxRangeAttribute : Attribute
{
    public MinMaxRangeAttribute(float min, float max, float increment = 0.1f)
    {
        Min = Mathf.Min(min, max);
        Max = Mathf.Max(min, max);
        Increment = increment;
    }

    public MinMaxRangeAttribute(int min, int max, int increment = 1)
    {
        Min = Mathf.Min(min, max);
        Max = Mathf.Max(min, max);
        Increment = increment;
    }

    public float Min { get; private set; }
    public float Max { get; private set; }
    public float Increment { get; private set; }
}
