// Names the prefabs use and a depth-first child search.
using UnityEngine;

/// <summary>
/// These names must match object names and tags set on the prefabs. A mismatch makes lookups return
/// null.
/// </summary>
public static class StringManager
{
    public const string ScoreLineName = "ScoreLine";
    public const string PosBaseTransName = "PosBase";
    public const string RoadParentName = "RoadParent";
    public const string Tag_AddSpeed = "AddSpeed";
    public const string Tag_Pop = "Pop";
    public const string Tag_PathSignName = "PathSign";
    public const string Tag_Road_TunnelRoad = "TunnelRoad";
    public const string TunnelCameFollowTrans = "TunnelCameraFollow";

    // 深度优先查找子孙物体(含未激活的, 不含自身)
    public static Transform FindChildByName(Transform parent, string name)
    {
        // Recursion never passes null. This check only covers a null first call, which gives null
        // instead of throwing.
        if (parent == null)
        {
            return null;
        }
        // Each child is tested before its subtree is searched. Child 0's whole subtree is
        // therefore searched before child 1, and with duplicate names the first one in that order
        // wins.
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.name == name)
            {
                return child;
            }
            Transform found = FindChildByName(child, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }
}
