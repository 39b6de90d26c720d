/*
 * Serializable name and id pair, defaulting to an empty name and id -1.
 */
using System;

[Serializable]
public class CustomSortingLayer
{
    public string name = string.Empty;
    public int id = -1;
}
