/*
 * Serializable save record of a gift box: its plane level and parking index.
 */
using System;

[Serializable]
public class BoxObject
{
    public int planeLevel;
    public int parkingIndex;
}
