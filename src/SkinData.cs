// One player skin: its model and sprite names and how it is unlocked.
public class SkinData
{
    public int ID { get; private set; }
    public string PrefabName { get; private set; }
    public string SpriteName { get; private set; }
    public string Name { get; private set; }
    // 0 钻石, 1 视频, 2 分享
    public int LockType { get; private set; }
    // 价格或次数
    public int DiamondNum { get; private set; }

    public SkinData(int id, string prefabName, string spriteName, string name, int lockType, int diamondNum)
    {
        ID = id;
        PrefabName = prefabName;
        SpriteName = spriteName;
        Name = name;
        LockType = lockType;
        DiamondNum = diamondNum;
    }
}
