using UnityEngine;

public class EnumFlagAttribute : PropertyAttribute
{
    public int columnCount;

    /// <summary>
    /// The value passed is stored as the column count despite the parameter name.
    /// </summary>
    public EnumFlagAttribute(int rowCount)
    {
        columnCount = rowCount;
    }
}
