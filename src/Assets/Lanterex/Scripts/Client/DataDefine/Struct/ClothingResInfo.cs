/*
 * Links a clothing ID to two Unity Object prefabs, each with a left, top, width and height offset.
 */
using UnityEngine;

public struct ClothingResInfo
{
    public int nID;
    public Object prefab_0;
    public Object prefab_1;
    public ClothingOffset offset_0;
    public ClothingOffset offset_1;
};

public struct ClothingOffset
{
    public int nLeft;
    public int nTop;
    public int nWidth;
    public int nHeight;
};
