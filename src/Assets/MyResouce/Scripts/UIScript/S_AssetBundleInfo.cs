using UnityEngine;

/// <summary>
/// 一件服装的两个 AssetBundle (前/后), 由 ClothingResManager 记录
/// </summary>
public struct S_AssetBundleInfo
{
    public AssetBundle ab_0;
    public AssetBundle ab_1;
}
