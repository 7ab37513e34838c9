/*
 * Serializable save record of a plane: its level, flying flag and parking index.
 */
using System;

[Serializable]
public class PlaneObject
{
    public int level;
    public bool flying;
    public int parkingIndex;
}
