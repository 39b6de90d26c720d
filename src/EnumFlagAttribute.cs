/*
 * Property attribute carrying a column count, set through its constructor.
 */
using UnityEngine;

public class EnumFlagAttribute : PropertyAttribute
{
    public int columnCount;

    public EnumFlagAttribute(int columns)
    {
        columnCount = columns;
    }
}
